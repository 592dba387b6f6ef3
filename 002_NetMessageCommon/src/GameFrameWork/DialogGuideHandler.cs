/*
 * Guide handler that turns a guide's start and end into Guide_Start and Guide_End events carrying
 * the guide template's Id.
 */
namespace GameFrameWork
{
	using LocalModels.Bean;
    public class DialogGuideHandler:IGuideHandler
	{
        public DialogGuideHandler()
		{
		}

        public void OnStart(Guide_Guide guideTemplate)
		{
			GameUtil.DispatchEvent((int)FiveEvent.EventBase.Guide_Start, guideTemplate.Id);
		}
		
        public void OnEnd(Guide_Guide guideTemplate)
		{
            GameUtil.DispatchEvent((int)FiveEvent.EventBase.Guide_End, guideTemplate.Id);
		}
	}
}
