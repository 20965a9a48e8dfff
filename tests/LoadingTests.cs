/*
 * Starts the world on a fixed temp save folder and steps frames while the loading scene is open,
 * recording the progress text. It checks that the text counts up in steps of ten, that the main
 * menu opens after the load interstitial, and that the prefab list and the menu music exist.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void LoadingCountsToHundredLoadsResourcesThenOpensMainMenuAfterTheAd()
	{
		World.Start(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "racegame-test-loading"));
		Assert.Equal("SceneLoading", Application.loadedLevelName);
		TextMesh progress = GameObject.Find("LoadingText").GetComponent<TextMesh>();
		List<string> shown = new List<string>();
		// The 60-frame cap stops the loop if the main menu never opens; the asserts below then
		// fail instead of the test hanging.
		for (int frame = 0; frame < 60 && Application.loadedLevelName == "SceneLoading"; frame++)
		{
			// Each text is recorded only when it is non-empty and differs from the last one, so
			// the expected list checks order and completeness however many frames each step lasts.
			if (progress.text != "" && (shown.Count == 0 || shown[shown.Count - 1] != progress.text))
				shown.Add(progress.text);
			Engine.Frame();
		}
		Assert.Equal(new[] { "0 %", "10 %", "20 %", "30 %", "40 %", "50 %", "60 %", "70 %", "80 %", "90 %", "100 %" }, shown);
		Assert.Equal("SceneMainMenu", Application.loadedLevelName);
		Assert.Contains(Engine.Log, l => l.Contains("interstitial load"));
		Assert.NotNull(GameObject.FindWithTag("PrefabsList"));
		Assert.Equal("menu", GameObject.Find("MusicSource").audio.clip.name);
	}
}
