/// <summary>
/// Google Play sign-in, leaderboard and achievements. Scores and achievements are sent only while
/// signed in; showing a list while signed out starts the sign-in instead.
/// </summary>
public class CloudMgr : XcSingleton<CloudMgr>
{
    // 리더보드: 모은 캐릭터 수.
    string[] m_rankIds = { "rank_collect" };
    // 업적: 최대 레벨에 도달한 상점 아이템 수.
    string m_achievementShopMax = "achievement_shop_max";

    GooglePlayManager getPlay { get { return SA.Common.Pattern.Singleton<GooglePlayManager>.Instance; } }

    public bool IsLogin()
    {
        return getPlay.IsConnected;
    }

    public void Login()
    {
        getPlay.Connect();
    }

    public void ShowAchievement()
    {
        if (false == IsLogin())
        {
            Login();
            return;
        }

        getPlay.ShowAchievementsUI();
    }

    public void ShowRank(int _index)
    {
        if (false == IsLogin())
        {
            Login();
            return;
        }

        getPlay.ShowLeaderBoardById(m_rankIds[_index]);
    }

    /// <summary>
    /// After a won stage the collection count goes to the leaderboard.
    /// </summary>
    public void GameResult()
    {
        if (false == IsLogin())
            return;

        getPlay.SubmitScore(m_rankIds[0], XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount());
    }

    /// <summary>
    /// One more shop item reached its max level.
    /// </summary>
    public void BuyShopData()
    {
        if (false == IsLogin())
            return;

        getPlay.IncrementAchievement(m_achievementShopMax, 1);
    }
}
