/*
 * Each test writes a save, loads a mission through Example.Load, drives it with Example.Run
 * commands and checks Manager fields, save slots, Example.Screen or console text. The console is
 * redirected to a per-test StringWriter before loading, so the lines the stubs print for sounds,
 * ads, links and level loads are matched with EndsWith.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// What the game does, each on a mission's scene loaded as the example loads it.
public class GameTests
{
	private StringWriter printed=new StringWriter();

	// A fresh save with the points and the highest unlocked mission, then the mission's scene.
	private Manager Load(int mission,int points=0,int unlocked=1)
	{
		// Tests also read slot 25 as the current mission and slot 0 as mission 1's stars.
		int[] save=new int[27];
		save[24]=unlocked;
		save[26]=points;
		ES2.Save(save,"AppTractor");
		Console.SetOut(printed);
		Example.Load(mission);
		return Example.manager;
	}

	private void Run(params string[] commands)
	{
		foreach(string c in commands)Example.Run(c);
	}

	private int Saved(int i)
	{
		return ES2.LoadArray<int>("AppTractor")[i];
	}

	/// <summary>
	/// The wait panel shows 0.7 s after both parts are in and asks for 5 seconds, so 6 s is enough
	/// to finish.
	/// </summary>
	private void Park(Manager m)
	{
		Run("turn "+m.transform.eulerAngles.y,"enter tractor","enter trailer","wait 6");
	}

	[Fact]
	public void StartPlacesTheMissionAndItsCountdown()
	{
		Manager m=Load(3,2);
		Assert.Equal(new Vector3(-60.11f,0.3f,18.42f),m.tractor.position);
		Assert.Equal(new Vector3(0f,67f,0f),m.tractor.eulerAngles);
		Assert.Equal(new Vector3(-3.19f,0.1f,-7.21f),m.transform.position);
		Assert.Equal(new Vector3(270f,340f,0f),m.transform.eulerAngles);
		Assert.Equal(new[]{"2","","00:44","","Mission 3"},m.texts.Select(t=>t.text));
	}

	[Fact]
	public void CountdownFallsEachSecondThenTimeIsUp()
	{
		Manager m=Load(17);
		Run("wait 1");
		Assert.Equal("00:27",m.texts[2].text);
		// 28 more seconds run the countdown out: the crash text and sound come at once, the crash
		// panel only one second later.
		Run("wait 28");
		Assert.Equal("Time's Up!",m.texts[1].text);
		Assert.EndsWith("sound crash\n",printed.ToString());
		Assert.False(m.objects[5].activeSelf);
		Run("wait 1");
		Assert.True(m.objects[5].activeSelf);
	}

	[Fact]
	public void BackPausesAndResumesButNotAfterACrash()
	{
		Manager m=Load(1);
		Run("escape","wait 3");
		Assert.EndsWith("00:40 | health 1 |  |  | Sound ON | pause hint",Example.Screen());
		Assert.Equal(0f,Time.timeScale);
		Assert.EndsWith("sound stopped Tractor\n",printed.ToString());
		Run("escape");
		Assert.Equal(1f,Time.timeScale);
		Assert.EndsWith("sound Tractor\n",printed.ToString());
		Run("hit 10","escape");
		Assert.False(m.objects[0].activeSelf);
	}

	[Fact]
	public void ParkingWaitsOnlyWhileBothPartsAreInAndAligned()
	{
		Manager m=Load(1);
		// Six frames inside are not enough; the wait panel (objects[1]) appears on the seventh, at
		// 0.7 s.
		Run("enter tractor","enter trailer","wait 0.6");
		Assert.False(m.objects[1].activeSelf);
		Run("wait 0.1");
		Assert.EndsWith("Wait for 5 seconds | Sound ON | wait hud",Example.Screen());
		Run("turn 11","wait 0.1");
		Assert.False(m.objects[1].activeSelf);
		Run("turn 0","wait 0.8","exit tractor");
		Assert.EndsWith("| hud",Example.Screen());
		Run("exit trailer");
		Assert.True(m.objects[12].activeSelf);
	}

	[Fact]
	public void FinishingStarsByHealthKeepsTheBestAndUnlocksTheNext()
	{
		// Full health gives three stars, the next button, the win sound, the car sound stopping
		// and an interstitial, and raises slot 24 from 1 to 2.
		Park(Load(1));
		Assert.EndsWith("| extras complete next star1 star2 star3",Example.Screen());
		Assert.EndsWith("sound win\nsound stopped Tractor\nad ca-app-pub-tractor/interstitial\n",printed.ToString());
		Assert.Equal(2,Saved(24));
		// Reloads without a fresh save; a hit of 4 leaves 0.6 health and one star, while slot 0
		// keeps the earlier 3.
		Example.Load(1);
		Run("hit 4");
		Park(Example.manager);
		Assert.EndsWith("| extras complete next star1",Example.Screen());
		Assert.Equal(new[]{3,2},new[]{Saved(0),Saved(24)});
		Park(Load(24,0,24));
		Assert.EndsWith("| extras complete menu star1 star2 star3",Example.Screen());
		Assert.Equal(new[]{3,25},new[]{Saved(23),Saved(24)});
	}

	[Fact]
	public void HitsLowerHealthUntilTheCrash()
	{
		Manager m=Load(1);
		// Fill falls by a tenth per point: 2.5 leaves 0.75, and the remaining 7.5 crashes.
		Run("hit 2.5");
		Assert.Equal(0.75f,m.healthImage.fillAmount);
		Assert.Equal("",m.texts[1].text);
		Run("hit 7.5");
		Assert.Equal("You Crashed!",m.texts[1].text);
	}

	[Fact]
	public void CrashHoldsTheTractorThenShowsItsPanel()
	{
		Manager m=Load(1);
		Run("hit 10");
		Assert.False(m.objects[2].activeSelf);
		m.rigid.velocity=new Vector3(1f,0f,0f);
		// For the next 0.9 s the tractor is held still; at 1 s the crash panel shows, the engine
		// sound is off and the hold ends.
		Run("wait 0.9");
		Assert.Equal(Vector3.zero,m.rigid.velocity);
		Assert.False(m.objects[5].activeSelf);
		Run("wait 0.1");
		Assert.True(m.objects[5].activeSelf);
		Assert.False(m.carSound.enabled);
		m.rigid.velocity=new Vector3(1f,0f,0f);
		Run("wait 0.1");
		Assert.Equal(1f,m.rigid.velocity.x);
	}

	[Fact]
	public void SpendingAPointContinuesOnlyWithAPoint()
	{
		Manager m=Load(3);
		Run("hit 10","wait 1","SpendPoint");
		Assert.True(m.objects[5].activeSelf);
		m=Load(3,1);
		m.tractor.eulerAngles=new Vector3(80f,67f,30f);
		Run("hit 10","wait 1","SpendPoint");
		Assert.Equal(0,Saved(26));
		Assert.Equal("points 0 | Mission 3 | 00:22 | health 1 | You Crashed! |  | Sound ON | hud hint",Example.Screen());
		Assert.Equal(new Vector3(0f,67f,0f),m.tractor.eulerAngles);
	}

	[Fact]
	public void WatchingAVideoPaysOnePoint()
	{
		Manager m=Load(1,2);
		// The point is paid and saved at once and the button locked; the video reloads on close,
		// so showing it again pays a fourth point.
		Run("WatchVideo");
		Assert.Equal(new[]{"3","3"},new[]{m.texts[0].text,Saved(26).ToString()});
		Assert.False(m.watchButton.interactable);
		Assert.EndsWith("ad ca-app-pub-tractor/video\n",printed.ToString());
		GameObject.Find("Ads").GetComponent<Ads>().show(false);
		Assert.Equal("4",m.texts[0].text);
	}

	[Fact]
	public void GivingUpShowsTheFailedPanelAndAnAd()
	{
		Load(1);
		Run("hit 10","wait 1","AbondonProgress");
		Assert.EndsWith("| extras failed menu hint",Example.Screen());
		Assert.EndsWith("sound Manager\nad ca-app-pub-tractor/interstitial\n",printed.ToString());
	}

	[Fact]
	public void NextLevelSavesTheMissionAndLoadsItsArea()
	{
		// The loaded area is the next mission's: 8 goes on to 9 in Area2, 16 to 17 in Area3; Run
		// returns false because the Manager object is gone.
		foreach((int mission,string area) in new[]{(1,"Area1"),(8,"Area2"),(16,"Area3")})
		{
			Load(mission);
			Assert.False(Example.Run("NextLevel"));
			Assert.Equal(mission+1,Saved(25));
			Assert.EndsWith("load "+area+"\n",printed.ToString());
		}
	}

	[Fact]
	public void AnotherGameOpensTheAdvertisedStorePage()
	{
		Manager m=Load(1);
		Run("RandomGame");
		// The expected link uses the promo sprite's name as it stands after the command.
		Assert.EndsWith("open market://details?id=com.elrerex."+m.randomImage.sprite.name+"\n",printed.ToString());
	}

	[Fact]
	public void SoundTurnsOffAndOn()
	{
		Load(1);
		Run("SetSound");
		Assert.Equal(0f,AudioListener.volume);
		Load(1);
		Assert.Equal("Sound OFF",Example.menu.soundText.text);
		Run("SetSound");
		Assert.Equal(1f,AudioListener.volume);
		Assert.Equal("Sound ON",Example.menu.soundText.text);
	}

	[Fact]
	public void MoreGamesOpensTheStudioOrThisGame()
	{
		Load(1);
		Run("MoreGames true","MoreGames false");
		Assert.EndsWith("open market://search?q=Elrerex\nopen market://details?id=com.elrerex.tractor3D\n",printed.ToString());
	}

	[Fact]
	public void MenusLoadTheNamedLevelOrReplayThisOne()
	{
		Load(9);
		Run("GoLevels Levels");
		Load(9);
		Run("RestartGame");
		// GoLevels loads Levels after the menu sound; the second Load prints Area2 and the
		// tractor's sound, then RestartGame loads Area2 again.
		Assert.EndsWith("sound Menu\nload Levels\nload Area2\nsound Tractor\nsound Menu\nload Area2\n",printed.ToString());
	}
}
