using UnityEngine;

/// <summary>
/// One reel. Once isReelz is set it spins, longer for each reel to the right so that reel 6 stops
/// last, then hands its index to the roulette manager's MixComplete.
/// </summary>
public class MoveReelz : MonoBehaviour {

	public bool isReelz;			/// 회전 중
	public int ReelNumber;			/// 릴 번호 0..6
	public bool isTutorials;		/// 튜토리얼 릴이면 Tutorial_RoluettManager

	float SpinTime;

	void Update ()
	{
		if(isReelz)
		{
			SpinTime += Time.deltaTime;
			if(SpinTime >= 0.5f + 0.2f * ReelNumber)
			{
				isReelz = false;
				SpinTime = 0;
				if(isTutorials)
				{
					Tutorial_RoluettManager.instance.MixComplete(ReelNumber);
				}
				else
				{
					New_RouletteManager.instance.MixComplete(ReelNumber);
				}
			}
		}
	}
}
