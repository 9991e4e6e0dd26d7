/*
 * Carries the arena box-progress exchange. Request vos send a chapter or a task id, and each
 * reply's message vo is passed to a receive handler that writes into ArenaData. The chapter reply
 * replaces the whole box list for that chapter. The reward reply updates resources, shows one tip
 * per reward item, and then replaces the single returned task.
 */
using System.Collections.Generic;
	public class GetDupMainTaskInfoReqSendVo : BaseSendVo
	{
		[MessageMember(1)]
		public int chapter;
	}

	public class GetDupMainTaskInfoRespMessageVo : BaseMessageVo
	{
		[MessageMember(1)]
		public int chapter;

		[MessageMember(2)]
		public List<TaskMessageVo> tasks;

		/// <summary>
		/// The list starts empty, so code that reads tasks gets an empty list rather than null
		/// unless decoding replaces it.
		/// </summary>
		public GetDupMainTaskInfoRespMessageVo()
		{
            tasks = new List<TaskMessageVo>();
        }
    }
	
	public class GetDupMainTaskInfoRespReceive : BaseReceive
	{
        protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
        {
			GetDupMainTaskInfoRespMessageVo vo = baseMessageVo as GetDupMainTaskInfoRespMessageVo;
			ArenaData.Ins.UpdateBoxProgressState(vo.tasks, vo.chapter);
        }
    }
	
	public class ReceiveDupMainTaskRewardReqSendVo : BaseSendVo
	{
		[MessageMember(1)]
		public int mainTaskId;
	}

	public class ReceiveDupMainTaskRewardRespMessageVo : BaseMessageVo
	{
		[MessageMember(1)]
		public int mainTaskId;

		[MessageMember(2)]
		public TaskMessageVo task;

		[MessageMember(3)]
		public List<ShowItemMessageVo> rewards;

		[MessageMember(4)]
		public ResourceMessageVo resource;

		public ReceiveDupMainTaskRewardRespMessageVo()
		{
            // Starting empty lets the receive handler's foreach run with no tips when decoding
            // leaves no rewards.
            rewards = new List<ShowItemMessageVo>();
        }

    }
	
	public class ReceiveDupMainTaskRewardRespReceive : BaseReceive
	{
        protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
        {
			ReceiveDupMainTaskRewardRespMessageVo vo = baseMessageVo as ReceiveDupMainTaskRewardRespMessageVo;
			ResourceData.Ins.UpdateResource(vo.resource);
			foreach (ShowItemMessageVo item in vo.rewards)
            {
				MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0f, -200f);
			}
			// The reply has no chapter field, so it is derived from the task id; for example,
			// 503004 gives 503004 / 1000 % 500 = 3.
			ArenaData.Ins.UpdateBoxProgressState(vo.task, ArenaData.Ins.GetChapterTypeBySceneID(vo.mainTaskId));
        }
    }
