using UnityEngine;

/// <summary>
/// One monster card. The same card objects are the board that CardManager lays out and the
/// collection that the game managers open.
/// </summary>
public class MonsterCard : MonoBehaviour {

	public int[] NeedNumber;				/// 소환 조건: reel items 0..11 the roulette must show
	public int CardNumber;					/// its index in the card arrays
	public int RarePoint;					/// 희귀도 1..5
	public int MatchingType;				/// 0: the numbers in any order, 1: a run in roulette order
	public bool isMatching;					/// set by CardManager while the roulette meets NeedNumber

	public UILabel NameLabel;				/// 카드 이름 라벨
	public Texture[] CardPaper = new Texture[3];	/// 카드 뒷면: 0 summonable, 1 not, 2 summoned

	public void MonsterNameOpen(string name, float size)
	{
		NameLabel.text = name;
		NameLabel.transform.localScale = new Vector3(size, size, 1);
	}

	public void CardPaperChange(int num)
	{
		renderer.material.SetTexture("_MainTex", CardPaper[num]);
	}

	// NGUI sends OnClick; only a card that the roulette meets is summoned.
	void OnClick()
	{
		if(isMatching)
		{
			CardManager.instance.AvailableCardCheck(CardNumber);
		}
	}
}
