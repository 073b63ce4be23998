using UnityEngine;

/// <summary>
/// Records game results as analytics events (written to the log).
/// </summary>
public class AnalyticsMgr : XcSingleton<AnalyticsMgr>
{
    public void GameResult(int _stageIndex, bool _isSuccess, int _star)
    {
        Debug.Log(string.Format("analytics: stage_result stage={0} success={1} star={2}", _stageIndex, _isSuccess, _star));
    }

    public void GameEventResult(int _stageIndex, bool _isSuccess, int _replayCount)
    {
        Debug.Log(string.Format("analytics: event_result stage={0} success={1} replay={2}", _stageIndex, _isSuccess, _replayCount));
    }
}
