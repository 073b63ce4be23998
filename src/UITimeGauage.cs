using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gauge of use points: each use takes useAmount, and it can be used while at least useAmount
/// is left. With isAuto it refills by speed per second of unpaused play up to maxAmount (the play
/// scene's tap gauge, where missed taps drain it); otherwise the owner sets the amount (the room's
/// sunshine).
/// </summary>
public class UITimeGauage : MonoBehaviour
{
	public Image imgGauage;			// fill shows amount / maxAmount
	public float maxAmount = 3f;
	public float useAmount = 1f;
	public float speed = 0.5f;
	public bool isAuto = true;

	float m_amount = 0f;

	public bool isUseEnable
	{
		get { return m_amount >= useAmount; }
	}

	/// <summary>
	/// Fills the gauge.
	/// </summary>
	public void ResetData()
	{
		SetAmount(maxAmount);
	}

	public void SetAmount(float _amount)
	{
		m_amount = Mathf.Clamp(_amount, 0f, maxAmount);
		imgGauage.fillAmount = m_amount / maxAmount;
	}

	/// <summary>
	/// One use (a missed tap) takes useAmount from the gauge.
	/// </summary>
	public void SetClick()
	{
		SetAmount(m_amount - useAmount);
	}

	void Update()
	{
		if (false == isAuto || speed <= 0f || m_amount >= maxAmount)
			return;
		if (GameLogicMgr.instance.isPause)
			return;
		SetAmount(m_amount + speed * Time.deltaTime);
	}
}
