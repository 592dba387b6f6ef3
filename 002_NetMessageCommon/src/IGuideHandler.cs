/*
 * Receives a guide template when its guide starts and again when it ends.
 */
using LocalModels.Bean;

public interface IGuideHandler
{
    void OnStart(Guide_Guide guideTemplate);
    void OnEnd(Guide_Guide guideTemplate);
}
