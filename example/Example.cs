// Does the engine's part for the game: loads a mission's scene, then feeds it frames and the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	public static Manager manager;
	public static RateSound menu;
	private static Collider tractor,trailer;
	/// <summary>
	/// Parts now inside the Manager's trigger; each wait step replays OnTriggerStay for every
	/// entry, duplicates included.
	/// </summary>
	private static List<Collider> inside=new List<Collider>();

	/// <summary>
	/// Prints the screen after loading and after each command until input ends or a command loads
	/// another level.
	/// </summary>
	public static void Main(string[] args)
	{
		Load(int.Parse(args[0]));
		Console.WriteLine(Screen());
		string line;
		while((line=Console.ReadLine())!=null && Run(line))Console.WriteLine(Screen());
	}

	public static void Load(int mission)
	{
		if(!ES2.Exists("AppTractor"))
		{
			// A first run gets 27 zero slots with 24 and 25 set to 1; slot 25 is overwritten with
			// the mission just below.
			int[] fresh=new int[27];
			fresh[24]=fresh[25]=1;
			ES2.Save(fresh,"AppTractor");
		}
		int[] save=ES2.LoadArray<int>("AppTractor");
		save[25]=mission;
		ES2.Save(save,"AppTractor");
		// Missions 1 to 8 load Area1, 9 to 16 Area2, 17 up Area3; the stub's load empties the
		// scene, coroutines and invokes, so every object is built after it.
		Application.LoadLevel(mission>16?"Area3":mission>8?"Area2":"Area1");
		inside.Clear();

		GameObject spot=new GameObject("Manager");
		spot.AddComponent<AudioSource>();
		manager=spot.AddComponent<Manager>();
		manager.healthImage=Add<Image>("Health");
		manager.randomImage=Add<Image>("Promo");
		manager.randomImage.sprite=new Sprite{name="braveboyhd"};
		manager.randoms=new[]{"cityrunhd","rfc","if2","nightmare","zombieslayer"}.Select(n=>new Sprite{name=n}).ToArray();
		// Only hud and hint start active; the tests index these panels by position.
		manager.objects=new[]{"pause","wait","hud","extras","complete","crash","failed","next","menu","star1","star2","star3","hint"}.Select(n=>new GameObject(n)).ToArray();
		foreach(GameObject o in manager.objects)o.SetActive(o.name=="hud" || o.name=="hint");
		manager.texts=new[]{"Points","Crash","Countdown","Wait","Mission"}.Select(n=>Add<Text>(n)).ToArray();
		manager.watchButton=Add<Button>("Watch");
		manager.sounds=new[]{new AudioClip{name="win"},new AudioClip{name="crash"}};

		GameObject car=new GameObject("Tractor");
		manager.tractor=car.transform;
		manager.rigid=car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		manager.carSound=car.AddComponent<CarAudio>();
		manager.carControl=car.AddComponent<CarController>();
		manager.inputMobile=car.AddComponent<CarInputMobile>();
		tractor=Part(car);
		trailer=Part(new GameObject("Trailer"));

		Ads ads=Add<Ads>("Ads");
		ads.interstitialId="ca-app-pub-tractor/interstitial";
		ads.videoId="ca-app-pub-tractor/video";

		GameObject rate=new GameObject("Menu");
		rate.AddComponent<AudioSource>();
		menu=rate.AddComponent<RateSound>();
		menu.soundText=Add<Text>("Sound");
		// One 0.1 s frame runs every enabled script's Start and first Update, so the scene is in
		// its starting state before the first command.
		Engine.Frame(0.1f);
	}

	private static T Add<T>(string name) where T : Component,new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	private static Collider Part(GameObject part)
	{
		part.tag="Finish";
		return part.AddComponent<Collider>();
	}

	// One command of the player; false once the game has loaded another level.
	public static bool Run(string line)
	{
		// A second word of trailer picks the trailer; anything else, or none, picks the tractor.
		string[] w=line.Split(' ');
		Collider part=w.Length>1 && w[1]=="trailer"?trailer:tractor;
		switch(w[0])
		{
		case "wait":
			// Steps in 0.1 s frames: wait 0.6 gives 6 frames, wait 28 gives 280.
			for(int i=0;i<Math.Round(float.Parse(w[1])*10);i++)
			{
				foreach(Collider c in inside)manager.gameObject.SendMessage("OnTriggerStay",c);
				Engine.Frame(0.1f);
			}
			break;
		case "escape":
			Engine.Frame(0.1f,KeyCode.Escape);
			break;
		case "enter":
			inside.Add(part);
			manager.gameObject.SendMessage("OnTriggerEnter",part);
			break;
		case "exit":
			inside.Remove(part);
			manager.gameObject.SendMessage("OnTriggerExit",part);
			break;
		case "turn":
			tractor.transform.eulerAngles=trailer.transform.eulerAngles=new Vector3(0f,float.Parse(w[1]),0f);
			break;
		case "hit":
			manager.ReduceHealth(float.Parse(w[1]));
			break;
		default:
			bool b;
			// One word sends no argument, true or false a bool, anything else the raw string:
			// MoreGames true passes true, GoLevels Levels the string Levels.
			object arg=w.Length<2?null:bool.TryParse(w[1],out b)?b:w[1];
			manager.gameObject.SendMessage(w[0],arg);
			// If the message loaded a level, the Manager object is gone and the menu is not
			// messaged.
			if(GameObject.Find("Manager")!=null)menu.gameObject.SendMessage(w[0],arg);
			break;
		}
		return GameObject.Find("Manager")!=null;
	}

	public static string Screen()
	{
		Text[] t=manager.texts;
		// Order is points, mission, countdown, health fill, crash, wait and sound texts, then the
		// active panels.
		return "points "+t[0].text+" | "+t[4].text+" | "+t[2].text+" | health "+manager.healthImage.fillAmount+" | "+t[1].text+" | "+t[3].text+" | "+menu.soundText.text+" | "+string.Join(" ",manager.objects.Where(o=>o.activeSelf).Select(o=>o.name));
	}
}
