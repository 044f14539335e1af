using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays as a user of the start does: a new run from the first scene, then typed commands; what the
// run prints is kept.
static class Play
{
	static StringWriter output = new StringWriter();
	static int mark;

	// A new run with seed 1; past the logo to Main, then to the named scene.
	public static string Start(string scene)
	{
		output = new StringWriter();
		mark = 0;
		Console.SetOut(output);
		Program.Start(1);
		if (scene != "Logo") Do("wait 1");
		if (scene != "Logo" && scene != "Main") Do("load " + scene);
		return Printed();
	}

	// What the run printed since the last call.
	public static string Printed()
	{
		string all = output.ToString(), since = all.Substring(mark);
		mark = all.Length;
		return since;
	}

	public static string Do(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) Program.Do(line);
		return output.ToString().Substring(from);
	}

	public static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	public static bool Shown(string name) { return GameObject.Find(name) != null; }

	public static MonsterCard Card(int index) { return CardManager.instance.MonsterCard[index].GetComponent<MonsterCard>(); }

	public static string Texture(GameObject go) { return go.renderer.material.GetTexture("_MainTex").name; }

	// Spins until a card is summonable, then clicks it; the summoned card.
	public static MonsterCard Summon()
	{
		while (CardManager.instance.CompleteCardDeck.Count == 0) Do("click MixBtn", "wait 2");
		MonsterCard card = Card(CardManager.instance.CompleteCardDeck[0]);
		Do("click " + card.name);
		return card;
	}

	// Spins until that card is summonable again.
	public static void SpinFor(MonsterCard card)
	{
		for (int i = 0; i < 200 && !card.isMatching; i++) Do("click MixBtn", "wait 2");
		Assert.True(card.isMatching);
	}
}
