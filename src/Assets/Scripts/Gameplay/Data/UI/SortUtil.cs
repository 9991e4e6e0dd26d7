/*
 * Orders UI and gameplay lists in place by handing private Comparison methods to List.Sort, with
 * one Sort overload or named Sort method per element type. Each comparer returns a negative value
 * to put its first argument earlier and only checks a later key when every earlier key ties,
 * usually ending on an id. Several comparers read singletons while sorting (GeneralData, RoleData,
 * ConquerData, ConfigManager), so those must be ready before a sort runs. ComparePriorityVo
 * carries the attacker, target and priority used by its sort. UITool holds NGUI and transform
 * helpers for fonts, panel depth, component lookup, layers, parenting, child search and time text.
 */
using System.Collections.Generic;
using UnityEngine;

public class SortUtil {
    /// <summary>
    /// Pairs a point with a precomputed distance; the comparer reads only the distance, so it must
    /// be filled in before sorting.
    /// </summary>
    public class ComparatorPoint {
        public Point point;
        public float distance;
    }

    /// <summary>
    /// Any ESortType other than intAsc or intDesc leaves the list untouched.
    /// </summary>
    public static void Sort(List<int> list, ESortType eSortType) {
        if (eSortType == ESortType.intAsc) {
            list.Sort(CompareIntAscending);
        } else if (eSortType == ESortType.intDesc) {
            list.Sort(CompareIntDescending);
        }
    }

    /// <summary>
    /// Uses comparisons rather than subtraction, so no result can overflow; for example (5, 3)
    /// gives 1 and 5 is placed after 3.
    /// </summary>
    private static int CompareIntAscending(int a, int b) {
        if (a > b) {
            return 1;
        }
        if (a < b) {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Mirror of the ascending comparer: (5, 3) gives -1, so 5 is placed before 3.
    /// </summary>
    private static int CompareIntDescending(int a, int b) {
        if (a > b) {
            return -1;
        }
        if (a < b) {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Nearest first by stored distance; List.Sort is unstable, so points at equal distance keep no
    /// guaranteed order.
    /// </summary>
    public static void Sort(List<ComparatorPoint> list) {
        list.Sort(CompareComparatorPoint);
    }

    private static int CompareComparatorPoint(ComparatorPoint a, ComparatorPoint b) {
        if (a.distance > b.distance) {
            return 1;
        }
        if (a.distance < b.distance) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<EquipVo> list) {
        list.Sort(CompareGeneralVo);
    }

    /// <summary>
    /// Equipment order, each rule consulted only when all earlier ones tie: new items first, then
    /// owned ones (messageVo set), then those with a nonzero generalsType, then higher quality,
    /// then for two owned items higher level, higher strengthenLevel and higher general rarity, and
    /// finally ascending config id. Example: two owned items of equal quality and level with
    /// strengthen 3 and 5 put the 5 first.
    /// </summary>
    private static int CompareGeneralVo(EquipVo a, EquipVo b) {
        if (a.isNew == false && b.isNew == true) {
            return 1;
        }
        if (a.isNew == true && b.isNew == false) {
            return -1;
        }

        if (a.messageVo == null && b.messageVo != null) {
            return 1;
        }
        if (a.messageVo != null && b.messageVo == null) {
            return -1;
        }
        if (a.messageVo != null && b.messageVo != null) {
            // Reached only when both are owned; an item with a nonzero generalsType is put before
            // one with zero.
            if (a.messageVo.generalsType == 0 && b.messageVo.generalsType != 0) {
                return 1;
            }
            if (a.messageVo.generalsType != 0 && b.messageVo.generalsType == 0) {
                return -1;
            }
        }
        // Quality is compared for owned and unowned items alike, higher first.
        if (a.configVo.quality < b.configVo.quality) {
            return 1;
        }
        if (a.configVo.quality > b.configVo.quality) {
            return -1;
        }
        if (a.messageVo != null && b.messageVo != null) {
            if (a.messageVo.level < b.messageVo.level) {
                return 1;
            }
            if (a.messageVo.level > b.messageVo.level) {
                return -1;
            }
            if (a.messageVo.strengthenLevel < b.messageVo.strengthenLevel) {
                return 1;
            }
            if (a.messageVo.strengthenLevel > b.messageVo.strengthenLevel) {
                return -1;
            }

            // Rarity is compared as the int value of eGeneralRare, higher first. Items with
            // generalsType 0 count as 0. GetGeneral is expected to return a general with a
            // configVo for each nonzero generalsType.
            int rareA = 0;
            int rareB = 0;
            if (a.messageVo.generalsType != 0) {
                rareA = (int)GeneralData.Ins.GetGeneral(a.messageVo.generalsType).configVo.eGeneralRare;
            }
            if (b.messageVo.generalsType != 0) {
                rareB = (int)GeneralData.Ins.GetGeneral(b.messageVo.generalsType).configVo.eGeneralRare;
            }
            if (rareA < rareB) {
                return 1;
            }
            if (rareA > rareB) {
                return -1;
            }
        }
        // Last tie-breaker for every branch above: ascending config id.
        if (a.configVo.id > b.configVo.id) {
            return 1;
        }
        if (a.configVo.id < b.configVo.id) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<HandbookVo> list) {
        list.Sort(CompareHandbookVo);
    }

    /// <summary>
    /// Owned handbook entries (messageVo set) come first, then descending config id within each
    /// group; for example, owned ids 3 and 7 put 7 first.
    /// </summary>
    private static int CompareHandbookVo(HandbookVo a, HandbookVo b) {
        if (a.messageVo == null && b.messageVo != null) {
            return 1;
        }
        if (a.messageVo != null && b.messageVo == null) {
            return -1;
        }
        if (a.configVo.id < b.configVo.id) {
            return 1;
        }
        if (a.configVo.id > b.configVo.id) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<HandbookAwardVo> list) {
        list.Sort(CompareHandbookAwardVo);
    }

    /// <summary>
    /// Three bands: Completed first, then NotCompolete, then any other state, each band ascending
    /// by config id. The second pair of checks only decides when both or neither entry is
    /// Completed.
    /// </summary>
    private static int CompareHandbookAwardVo(HandbookAwardVo a, HandbookAwardVo b) {
        if (a.eState != HandbookAwardVo.EHandbookAwardState.Completed && b.eState == HandbookAwardVo.EHandbookAwardState.Completed) {
            return 1;
        }
        if (a.eState == HandbookAwardVo.EHandbookAwardState.Completed && b.eState != HandbookAwardVo.EHandbookAwardState.Completed) {
            return -1;
        }
        if (a.eState != HandbookAwardVo.EHandbookAwardState.NotCompolete && b.eState == HandbookAwardVo.EHandbookAwardState.NotCompolete) {
            return 1;
        }
        if (a.eState == HandbookAwardVo.EHandbookAwardState.NotCompolete && b.eState != HandbookAwardVo.EHandbookAwardState.NotCompolete) {
            return -1;
        }
        if (a.configVo.id > b.configVo.id) {
            return 1;
        }
        if (a.configVo.id < b.configVo.id) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<GeneralVo> list) {
        list.Sort(CompareGeneralVo);
    }

    /// <summary>
    /// Generals order: owned before unowned. Among owned ones, state 1 comes first, ordered by
    /// ascending GetTeamIndex, then state 2, then the rest. Any remaining tie falls to descending
    /// config id. Example: two state-1 generals with team indices 2 and 0 put index 0 first.
    /// </summary>
    private static int CompareGeneralVo(GeneralVo a, GeneralVo b) {
        if (a.messageVo == null && b.messageVo != null) {
            return 1;
        }
        if (a.messageVo != null && b.messageVo == null) {
            return -1;
        }
        if (a.messageVo != null && b.messageVo != null) {
            if (a.messageVo.state != 1 && b.messageVo.state == 1) {
                return 1;
            }
            if (a.messageVo.state == 1 && b.messageVo.state != 1) {
                return -1;
            }
            if (a.messageVo.state == 1 && b.messageVo.state == 1) {
                if (a.GetTeamIndex() > b.GetTeamIndex()) {
                    return 1;
                }
                if (a.GetTeamIndex() < b.GetTeamIndex()) {
                    return -1;
                }
            }

            // Two state-1 generals with equal team index also reach here; neither is state 2, so
            // they fall through to the id.
            if (a.messageVo.state != 2 && b.messageVo.state == 2) {
                return 1;
            }
            if (a.messageVo.state == 2 && b.messageVo.state != 2) {
                return -1;
            }
        }
        if (a.configVo.id < b.configVo.id) {
            return 1;
        }
        if (a.configVo.id > b.configVo.id) {
            return -1;
        }
        return 0;
    }

    public static void SortByCombat(List<GeneralVo> list) {
        list.Sort(CompareGeneralVoByCombat);
    }

    /// <summary>
    /// Strongest first by GetFighting, with ties broken by descending config id; null entries go to
    /// the end and two nulls compare equal.
    /// </summary>
    private static int CompareGeneralVoByCombat(GeneralVo a, GeneralVo b) {
        if (a == null && b != null) {
            return 1;
        }
        if (a != null && b == null) {
            return -1;
        }
        if (a != null && b != null) {
            if (a.GetFighting() > b.GetFighting()) {
                return -1;
            }
            if (a.GetFighting() < b.GetFighting()) {
                return 1;
            }
            if (a.configVo.id < b.configVo.id) {
                return 1;
            }
            if (a.configVo.id > b.configVo.id) {
                return -1;
            }
        }
        return 0;
    }

    public static void Sort(List<LeaderConfigVo> list) {
        list.Sort(CompareLeaderConfigVoDesc);
    }

    /// <summary>
    /// Descending by id; for example, ids 1, 4, 2 sort to 4, 2, 1.
    /// </summary>
    private static int CompareLeaderConfigVoDesc(LeaderConfigVo a, LeaderConfigVo b) {
        if (a.id < b.id) {
            return 1;
        }
        if (a.id > b.id) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<EmailVo> list) {
        list.Sort(CompareEmailVo);
    }

    /// <summary>
    /// Mail order: emailState 2 first, then mails with non-empty adjunctContent before those
    /// without, then newest sendTime first. Every entry needs a non-null messageVo.
    /// </summary>
    private static int CompareEmailVo(EmailVo a, EmailVo b) {
        if (a.messageVo.emailState != 2 && b.messageVo.emailState == 2) {
            return 1;
        }
        if (a.messageVo.emailState == 2 && b.messageVo.emailState != 2) {
            return -1;
        }
        if (string.IsNullOrEmpty(a.messageVo.adjunctContent) == true && string.IsNullOrEmpty(b.messageVo.adjunctContent) == false) {
            return 1;
        }
        if (string.IsNullOrEmpty(a.messageVo.adjunctContent) == false && string.IsNullOrEmpty(b.messageVo.adjunctContent) == true) {
            return -1;
        }
        // DateTime.Compare below zero means a was sent earlier, so a is placed after b.
        if (System.DateTime.Compare(a.messageVo.sendTime, b.messageVo.sendTime) < 0) {
            return 1;
        }
        if (System.DateTime.Compare(a.messageVo.sendTime, b.messageVo.sendTime) > 0) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<ChatVo> list) {
        list.Sort(CompareChatMessageVo);
    }

    /// <summary>
    /// Chat messages are ordered oldest first by sendDateTime.
    /// </summary>
    private static int CompareChatMessageVo(ChatVo a, ChatVo b) {
        if (a.messageVo.sendDateTime > b.messageVo.sendDateTime) {
            return 1;
        }
        if (a.messageVo.sendDateTime < b.messageVo.sendDateTime) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<InsActTaskVo> list) {
        list.Sort(CompareInsActTaskVo);
    }

    /// <summary>
    /// Tasks with receiveProgress 1 go to the end. Among the rest, progress 1 comes first, then
    /// ascending taskId. Example: a task with receiveProgress 0 and progress 1 precedes one with
    /// receiveProgress 0 and progress 0, and both precede any task with receiveProgress 1.
    /// </summary>
    private static int CompareInsActTaskVo(InsActTaskVo a, InsActTaskVo b) {
        if (a.messageVo.receiveProgress == 1 && b.messageVo.receiveProgress != 1) {
            return 1;
        }
        if (a.messageVo.receiveProgress != 1 && b.messageVo.receiveProgress == 1) {
            return -1;
        }
        if (a.messageVo.progress != 1 && b.messageVo.progress == 1) {
            return 1;
        }
        if (a.messageVo.progress == 1 && b.messageVo.progress != 1) {
            return -1;
        }
        if (a.messageVo.taskId > b.messageVo.taskId) {
            return 1;
        }
        if (a.messageVo.taskId < b.messageVo.taskId) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<ActTaskVo> list) {
        list.Sort(CompareActTaskVo);
    }

    /// <summary>
    /// Applies the same rules as the InsActTaskVo comparer to ActTaskVo entries.
    /// </summary>
    private static int CompareActTaskVo(ActTaskVo a, ActTaskVo b) {
        if (a.messageVo.receiveProgress == 1 && b.messageVo.receiveProgress != 1) {
            return 1;
        }
        if (a.messageVo.receiveProgress != 1 && b.messageVo.receiveProgress == 1) {
            return -1;
        }
        if (a.messageVo.progress != 1 && b.messageVo.progress == 1) {
            return 1;
        }
        if (a.messageVo.progress == 1 && b.messageVo.progress != 1) {
            return -1;
        }
        if (a.messageVo.taskId > b.messageVo.taskId) {
            return 1;
        }
        if (a.messageVo.taskId < b.messageVo.taskId) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<ComparePriorityVo> list) {
        list.Sort(ComparePriorityVoAsc);
    }

    /// <summary>
    /// Lowest priority value first; the Creature fields play no part in the order.
    /// </summary>
    private static int ComparePriorityVoAsc(ComparePriorityVo a, ComparePriorityVo b) {
        if (a.priority > b.priority) {
            return 1;
        }
        if (a.priority < b.priority) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<FiefBuildingVo> list) {
        list.Sort(CompareFiefBuildingVoDesc);
    }

    /// <summary>
    /// Fief buildings: owned ones (messageVo set) come first. Among owned ones, state 2 comes first
    /// by descending id, then states other than 1, then state 1 with the later startproductime
    /// first. Remaining ties, unowned pairs included, fall to the role-level rule below.
    /// </summary>
    private static int CompareFiefBuildingVoDesc(FiefBuildingVo a, FiefBuildingVo b) {
        if (a.messageVo == null && b.messageVo != null) {
            return 1;
        }
        if (a.messageVo != null && b.messageVo == null) {
            return -1;
        }
        if (a.messageVo != null && b.messageVo != null) {
            if (a.messageVo.state != 2 && b.messageVo.state == 2) {
                return 1;
            }
            if (a.messageVo.state == 2 && b.messageVo.state != 2) {
                return -1;
            }
            if (a.messageVo.state == 2 && b.messageVo.state == 2) {
                if (a.configVo.id < b.configVo.id) {
                    return 1;
                }
                if (a.configVo.id > b.configVo.id) {
                    return -1;
                }
            }

            // Here neither is state 2, so any other state is placed before state 1.
            if (a.messageVo.state != 1 && b.messageVo.state == 1) {
                return -1;
            }
            if (a.messageVo.state == 1 && b.messageVo.state != 1) {
                return 1;
            }
            if (a.messageVo.state == 1 && b.messageVo.state == 1) {
                if (a.messageVo.startproductime < b.messageVo.startproductime) {
                    return 1;
                }
                if (a.messageVo.startproductime > b.messageVo.startproductime) {
                    return -1;
                }
            }
        }

        // The current role is fetched on every comparison and must be non-null while this sort
        // runs.
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        // Buildings whose config level exceeds the role level go last, and each group is ordered
        // by descending id. Example with role level 10: config levels 12 and 15 compare by id
        // alone, while levels 8 and 12 put the 8 first.
        if (a.configVo.level > role.level && b.configVo.level > role.level) {
            if (a.configVo.id < b.configVo.id) {
                return 1;
            }
            if (a.configVo.id > b.configVo.id) {
                return -1;
            }
        } else {
            if (a.configVo.level > role.level && b.configVo.level <= role.level) {
                return 1;
            }
            if (a.configVo.level <= role.level && b.configVo.level > role.level) {
                return -1;
            }
            if (a.configVo.id < b.configVo.id) {
                return 1;
            }
            if (a.configVo.id > b.configVo.id) {
                return -1;
            }
        }
        return 0;
    }

    public static void Sort(List<GAGatherApplyInfoMessageVo> list) {
        list.Sort(CompareGAGatherApplyInfo);
    }

    /// <summary>
    /// Applicants with office 1 come first, then office 2, then all others ascending by order. Two
    /// entries sharing office 1 or 2 compare equal, and nulls go last.
    /// </summary>
    private static int CompareGAGatherApplyInfo(GAGatherApplyInfoMessageVo a, GAGatherApplyInfoMessageVo b) {
        if (a == null && b != null) {
            return 1;
        }
        if (a != null && b == null) {
            return -1;
        }
        if (a != null && b != null) {
            if (a.office != 1 && b.office == 1) {
                return 1;
            }
            if (a.office == 1 && b.office != 1) {
                return -1;
            }
            if (a.office != 1 && b.office != 1) {
                if (a.office != 2 && b.office == 2) {
                    return 1;
                }
                if (a.office == 2 && b.office != 2) {
                    return -1;
                }
                if (a.office != 2 && b.office != 2) {
                    if (a.order < b.order) {
                        return -1;
                    }
                    if (a.order > b.order) {
                        return 1;
                    }
                }
            }
        }
        return 0;
    }

    public static void Sort(List<BuildingVo> list) {
        list.Sort(CompareBuildBuildingVo);
    }

    private static int CompareBuildBuildingVo(BuildingVo a, BuildingVo b) {
        // Buildings in the canBuild state come first, then ascending configured priority, then
        // ascending level.
        if (a.state != EBuildingUIState.canBuild && b.state == EBuildingUIState.canBuild) {
            return 1;
        }
        if (a.state == EBuildingUIState.canBuild && b.state != EBuildingUIState.canBuild) {
            return -1;
        }
        if (a.configVo.priority > b.configVo.priority) {
            return 1;
        }
        if (a.configVo.priority < b.configVo.priority) {
            return -1;
        }
        if (a.level > b.level) {
            return 1;
        }
        if (a.level < b.level) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<ItemConfigVo> list) {
        list.Sort(CompareItemConfigVo);
    }

    /// <summary>
    /// Higher priority first, then descending id; for example, priorities 2 and 5 put the 5 first.
    /// </summary>
    private static int CompareItemConfigVo(ItemConfigVo a, ItemConfigVo b) {
        if (a.priority < b.priority) {
            return 1;
        }
        if (a.priority > b.priority) {
            return -1;
        }
        if (a.id < b.id) {
            return 1;
        }
        if (a.id > b.id) {
            return -1;
        }
        return 0;
    }

    //进攻任务列表
    public static void SortAtkTask(List<TownVo> list) {
        list.Sort(CompareAtkTownVo);
    }

    /// <summary>
    /// Attack tasks: fewest atkPlayers first, then towns that ConquerData marks as to be conquered.
    /// Pairs with a null entry or null messageVo compare equal.
    /// </summary>
    private static int CompareAtkTownVo(TownVo a, TownVo b) {
        if (a != null && b != null && a.messageVo != null && b.messageVo != null) {
            if (a.messageVo.atkPlayers < b.messageVo.atkPlayers) {
                return -1;
            }
            if (a.messageVo.atkPlayers > b.messageVo.atkPlayers) {
                return 1;
            }
            // ConquerData is only queried when atkPlayers tie.
            bool aConquerable = ConquerData.Ins.IsToBeConquered(a.townId);
            bool bConquerable = ConquerData.Ins.IsToBeConquered(b.townId);
            if (aConquerable == true && bConquerable == false) {
                return -1;
            } else if (aConquerable == false && bConquerable == true) {
                return 1;
            } else if (aConquerable == true && bConquerable == true) {
                // Status 7 only decides between two towns that are both to be conquered.
                if (a.messageVo.status == 7 && b.messageVo.status != 7) {
                    return -1;
                } else if (a.messageVo.status != 7 && b.messageVo.status == 7) {
                    return 1;
                }
            }
        }
        return 0;
    }

    public static void SortDefTask(List<TownVo> list) {
        list.Sort(CompareDefTownVo);
    }

    /// <summary>
    /// Defence tasks: fewest defPlayers first; null entries or null messageVo compare equal.
    /// </summary>
    private static int CompareDefTownVo(TownVo a, TownVo b) {
        if (a != null && b != null && a.messageVo != null && b.messageVo != null) {
            if (a.messageVo.defPlayers < b.messageVo.defPlayers) {
                return -1;
            }
            if (a.messageVo.defPlayers > b.messageVo.defPlayers) {
                return 1;
            }
        }
        return 0;
    }

    //侧翼任务列表
    public static void SortSideTask(List<TownVo> list) {
        list.Sort(CompareSideTownVo);
    }
    
    /// <summary>
    /// Side tasks: towns in the current role's camp come first, then fewest defPlayers, then fewest
    /// atkPlayers. When there is no current role, the camp step is skipped.
    /// </summary>
    private static int CompareSideTownVo(TownVo a, TownVo b) {
        if (a != null && b != null && a.messageVo != null && b.messageVo != null) {
            RoleMessageVo role = RoleData.Ins.GetCurRole();
            if (role != null) {
                if (role.camp == b.messageVo.camp && role.camp != a.messageVo.camp) {
                    return 1;
                } else if (role.camp == a.messageVo.camp && role.camp != b.messageVo.camp) {
                    return -1;
                }
            }
            if (a.messageVo.defPlayers < b.messageVo.defPlayers) {
                return -1;
            }
            if (a.messageVo.defPlayers > b.messageVo.defPlayers) {
                return 1;
            }
            if (a.messageVo.atkPlayers < b.messageVo.atkPlayers) {
                return -1;
            }
            if (a.messageVo.atkPlayers > b.messageVo.atkPlayers) {
                return 1;
            }
        }
        return 0;
    }

    public static void Sort(List<TaskMessageVo> list) {
        list.Sort(CompareTaskMessageVo);
    }

    /// <summary>
    /// Ascending taskId.
    /// </summary>
    private static int CompareTaskMessageVo(TaskMessageVo a, TaskMessageVo b) {
        if (a.taskId > b.taskId) {
            return 1;
        }
        if (a.taskId < b.taskId) {
            return -1;
        }
        return 0;
    }

    public static void Sort(List<ComponentWarOrderItem> list) {
        list.Sort(CompareCountryWarOrderView);
    }

    /// <summary>
    /// Items whose myState is Atk or Def come before None, Atk comes before Def, and the rest
    /// ascend by curCityID. Example: an Atk item in city 9 precedes a Def item in city 2.
    /// </summary>
    private static int CompareCountryWarOrderView(ComponentWarOrderItem a, ComponentWarOrderItem b) {
        if (a.myState == StateOfWar.Atk || a.myState == StateOfWar.Def) {
            if (b.myState == StateOfWar.None) {
                return -1;
            }
        }
        if (b.myState == StateOfWar.Atk || b.myState == StateOfWar.Def) {
            if (a.myState == StateOfWar.None) {
                return 1;
            }
        }
        if (a.myState == StateOfWar.Atk && b.myState == StateOfWar.Def) {
            return -1;
        }
        if (b.myState == StateOfWar.Atk && a.myState == StateOfWar.Def) {
            return 1;
        }
        if (a.curCityID < b.curCityID) {
            return -1;
        }
        if (a.curCityID > b.curCityID) {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Overload resolution picks the FlagVo version of CompareItemConfigVo to match the list's
    /// element type.
    /// </summary>
    public static void Sort(List<FlagVo> list) {
        list.Sort(CompareItemConfigVo);
    }

    /// <summary>
    /// Opened flags come first, then ascending flagId.
    /// </summary>
    private static int CompareItemConfigVo(FlagVo a, FlagVo b) {
        if (a.messageVo.isOpen == true && b.messageVo.isOpen == false) {
            return -1;
        }
        if (b.messageVo.isOpen == true && a.messageVo.isOpen == false) {
            return 1;
        }
        if (a.flagId < b.flagId) {
            return -1;
        }
        if (a.flagId > b.flagId) {
            return 1;
        }
        return 0;
    }

    public static void Sort(List<GrainPrintingVo> list) {
        list.Sort(CompareGrainPrintsVo);
    }

    /// <summary>
    /// Highest wenyinlevel first, and within one level ascending wenyintype.
    /// </summary>
    private static int CompareGrainPrintsVo(GrainPrintingVo a, GrainPrintingVo b) {
        if (a.configVo.wenyinlevel < b.configVo.wenyinlevel) {
            return 1;
        }
        if (a.configVo.wenyinlevel > b.configVo.wenyinlevel) {
            return -1;
        }

        if (a.configVo.wenyintype < b.configVo.wenyintype) {
            return -1;
        }
        if (a.configVo.wenyintype > b.configVo.wenyintype) {
            return 1;
        }
        return 0;
    }

    public static void Sort(List<FetterConfigVo> list) {
        list.Sort(CompareFetterConfigVo);
    }

    /// <summary>
    /// Lower level first; any pair where a's level is not lower returns 1.
    /// </summary>
    private static int CompareFetterConfigVo(FetterConfigVo a, FetterConfigVo b) {
        if (a.level < b.level) {
            return -1;
        }
        return 1;
    }

    public static void SortBuildingEvent(List<BuildingVo> list) {
        list.Sort(CompareBuildEventConfigVo);
    }

    /// <summary>
    /// Buildings with a messageVo come first, then the earliest triggerEventTime. On a time tie,
    /// event configs looked up through ConfigManager by eventId decide: a found config comes before
    /// a missing one, then ascending eventtype.
    /// </summary>
    private static int CompareBuildEventConfigVo(BuildingVo a, BuildingVo b) {
        if (a != null && b != null) {
            if (a.messageVo != null && b.messageVo == null) {
                return -1;
            } else if (a.messageVo == null && b.messageVo != null) {
                return 1;
            } else if (a.messageVo != null && b.messageVo != null) {
                if (a.messageVo.triggerEventTime < b.messageVo.triggerEventTime) {
                    return -1;
                } else if (a.messageVo.triggerEventTime > b.messageVo.triggerEventTime) {
                    return 1;
                } else {
                    BuildEventConfigVo configVoA = ConfigManager.Ins.Get<BuildEventConfigVo>(a.messageVo.eventId);
                    BuildEventConfigVo configVoB = ConfigManager.Ins.Get<BuildEventConfigVo>(b.messageVo.eventId);
                    if (configVoA != null && configVoB == null) {
                        return -1;
                    } else if (configVoA == null && configVoB != null) {
                        return 1;
                    } else if(configVoA != null && configVoB != null) {
                        if (configVoA.eventtype < configVoB.eventtype) {
                            return -1;
                        }
                        else if (configVoA.eventtype > configVoB.eventtype) {
                            return 1;
                        }
                    }
                }

            }
        }
        return 0;
    }
}

///<summary>
///攻击优先队列，战斗单位均有此结构。
///</summary>
public class ComparePriorityVo {
    public Creature fire;    //攻击者
    public Creature target;  //目标
    /// <summary>
    /// Sort key for the ComparePriorityVo sort, where the lowest value is ordered first.
    /// </summary>
    public int priority;
}
public class UITool {
    /// <summary>
    /// 设置文本的字体
    /// </summary>
    public static void SetFont(UILabel uiLabel, Object obj) {
        // A UIFont is set as the bitmap font and a Unity Font as the true-type font; any other
        // object, or null, changes nothing.
        if (obj is UIFont) {
            uiLabel.bitmapFont = obj as UIFont;
        }
        else if (obj is Font) {
            uiLabel.trueTypeFont = obj as Font;
        }
    }

    /// <summary>
    /// 设置UIPanel的depth
    /// </summary>
    public static void SetAllPanelDepthOffset(int offset, GameObject go) {
        // The true argument includes inactive children. The offset is added to each panel's
        // existing depth, so calling this twice shifts the depth twice.
        var panels = go.GetComponentsInChildren<UIPanel>(true);
        foreach (var item in panels) {
            item.depth += offset;
        }
    }

    /// <summary>
    /// 找插件后第一个获取该插件
    /// </summary>
    public static T Get<T>(GameObject go) where T : MonoBehaviour {
        // Searches the object itself and its children, inactive ones included, and returns the
        // first match, or null when none is found.
        T component = null;
        var components = go.GetComponentsInChildren<T>(true);
        if (components.Length > 0) {
            component = components[0];
        }
        return component;
    }

    /// <summary>
    /// 找所有该插件
    /// </summary>
    public static T[] GetAll<T>(GameObject go) where T : MonoBehaviour {
        // Includes inactive objects; when nothing matches, an empty array is returned rather than
        // null.
        return go.GetComponentsInChildren<T>(true);
    }

    /// <summary>
    /// 设置层
    /// </summary>
    public static void SetAllLayer(Transform transform, int layer) {
        // Sets the layer on this object and, by recursion, on every descendant; each child is set
        // once here and again at the start of its own recursive call.
        transform.gameObject.layer = layer;
        for (int i = 0; i < transform.childCount; i++) {
            var child = transform.GetChild(i);
            child.gameObject.layer = layer;
            SetAllLayer(child, layer);
        }
    }

    internal static void ShowEffect(GameObject go) {
        // Objects that have a Delay component are passed to Delay.Init instead of being activated
        // here.
        var delay = go.GetComponent<Delay>();
        if (delay != null) {
            delay.Init();
        } else {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// 添加子tf
    /// </summary>
    private static bool AddChildTf(Transform tC, Transform tP) {
        // Refuses to parent a transform to itself. Otherwise it reparents the transform and resets
        // local scale, position and rotation, so the child sits at the parent's origin.
        if (tC != tP) {
            tC.parent = tP;
            tC.localScale = Vector3.one;
            tC.localPosition = Vector3.zero;
            tC.localRotation = Quaternion.identity;
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// 添加子tf
    /// </summary>
    public static bool AddChild(Transform tC, Transform tP) {
        // The null checks happen here so that AddChildTf can assume both transforms exist; a null
        // logs an error and returns false.
        if (tC != null && tP != null) {
            return AddChildTf(tC, tP);
        }
        Debug.LogError("AddChild tf null.");
        return false;
    }

    /// <summary>
    /// 添加子级
    /// </summary>
    public static bool AddChild(GameObject child, GameObject parent) {
        // Applies the same null guard to GameObjects, then reparents their transforms.
        if (child != null && parent != null) {
            var tC = child.transform;
            var tP = parent.transform;
            return AddChildTf(tC, tP);
        }
        Debug.LogError("AddChild go null.");
        return false;
    }

    /// <summary>
    /// 递归查找子物体
    /// </summary>
    public static Transform FindInChildByName(Transform parent, string childName) {
        // Tries Find on the parent first, then recurses depth first into each child in order and
        // returns the first match; the result is null when nothing in the subtree matches.
        var result = parent.Find(childName);
        if (result == null) {
            for (int i = 0; i < parent.childCount; i++) {
                result = FindInChildByName(parent.GetChild(i), childName);
                if (result != null) {
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 转换时间格式
    /// </summary>
    public static string GetTimeHHMMSS(float seconds) {
        int hour, minute, second;
        // Example: 3725 seconds gives hour 1, minute (3725 - 3600) / 60 truncated to 2, and second
        // 5, producing "01:02:05". Fractions are dropped, and hours over 99 print with more
        // digits.
        hour = (int)(seconds / 3600);
        minute = (int)((seconds - hour * 3600) / 60);
        second = (int)(seconds - hour * 3600 - minute * 60);

        return hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
    }

    /// <summary>
    /// 若指针在UI上则返回true，反之false
    /// </summary>
    public static bool IsOverUI(Vector3 mousePosition) {
        return UICamera.isOverUI;
    }
}
