using UnityEngine;

/// <summary>
/// On the "Sprite1" child of a reel item: a click holds or frees its reel.
/// </summary>
public class MaterialCard : MonoBehaviour {

	public int Number;				/// the reel this item stands on
	public bool isTutorials;		/// 튜토리얼 릴이면 Tutorial_RoluettManager

	void OnClick()
	{
		if(isTutorials)
		{
			Tutorial_RoluettManager.instance.HoldMaterial(Number);
		}
		else
		{
			New_RouletteManager.instance.HoldMaterial(Number);
		}
	}
}
