/// <summary>
/// Progress states of an arena task node, from greyed and unopened to passed; Lock shares value 0
/// with NoPassNoOpen.
/// </summary>
public enum ArenaTaskProgressState {
    NoPassNoOpen                = 0,//未通关未开启，全灰
    NoPassNoOpenWithCur         = 1,//未通关未开启，当前引导任务
    NoPassOpen                  = 2,//未通关已开启，全彩
    NoPassOpenWithCur           = 3,//未通关已开启，当前引导任务
    Pass                        = 4,//已通关
    Lock                        = NoPassNoOpen,//未开启(锁定)
}
