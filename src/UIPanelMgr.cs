using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Room panels over the 3-D scene: the reward panel shows what a tapped creature gave, over that
/// creature, for showTime seconds.
/// </summary>
public class UIPanelMgr : MonoSingletonBase<UIPanelMgr>
{
    public Camera uiCamera;

    public GameObject rewardPanel;
    public Text textReward;
    // One icon per eENTITY_REWARD_TYPE, in the enum's order.
    public GameObject[] imgReward;

    public float showTime = 1.5f;

    private float m_time = 0f;

    public void OpenRewardPanel(eENTITY_REWARD_TYPE _type, GameObject _target, long _count)
    {
        for (int i = 0; i < imgReward.Length; i++)
        {
            imgReward[i].SetActive(i == (int)_type);
        }

        textReward.text = "+" + MathUtil.GetGoldString(_count);

        // The creature's screen point becomes the panel's place on the UI camera; the panel keeps
        // its own depth.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(_target.transform.position);
        Vector3 pos = uiCamera.ScreenToWorldPoint(screenPos);
        pos.z = rewardPanel.transform.position.z;
        rewardPanel.transform.position = pos;

        // Turning it off and on restarts it when a second reward comes while it is still shown.
        rewardPanel.SetActive(false);
        rewardPanel.SetActive(true);
        m_time = 0f;
    }

    void Update()
    {
        if (false == rewardPanel.activeSelf)
        {
            return;
        }

        m_time += Time.deltaTime;
        if (m_time > showTime)
        {
            rewardPanel.SetActive(false);
        }
    }
}
