namespace BxLib.BxAds.CrossPromotion
{
public class CrossPromotionManager
{
	private static CrossPromotionManager s_instance;
	private bool m_bubbleMode = false;

	public static CrossPromotionManager GetInstance()
	{
		if (s_instance == null)
			s_instance = new CrossPromotionManager();
		return s_instance;
	}

	public bool isInBubbleMode
	{
		get{return m_bubbleMode;}
	}

	public void ExitBubbleMode()
	{
		m_bubbleMode = false;
	}
}
}
