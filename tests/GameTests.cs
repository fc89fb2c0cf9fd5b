using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of shared/JOBS.md, each on a mission's scene loaded as the example loads it.
public class GameTests
{
	private StringWriter printed=new StringWriter();

	// A fresh save with the points and the highest unlocked mission, then the mission's scene.
	private Manager Load(int mission,int points=0,int unlocked=1)
	{
		int[] save=new int[27];
		save[24]=unlocked;
		save[26]=points;
		ES2.Save(save,"AppTractor");
		Console.SetOut(printed);
		Example.Load(mission);
		return Example.manager;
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
}
