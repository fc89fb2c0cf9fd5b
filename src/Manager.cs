/*
 * Runs one tractor parking mission. Start loads a saved int array, places the tractor and this
 * object for the current mission, and starts a countdown coroutine. Overlapping both Finish
 * triggers with a heading within 10 degrees starts a five-second hold; completing it awards stars
 * by remaining health, saves progress and shows the win panel. Losing all health or time shows the
 * crash panel, where a saved point buys a retry at half time. UI elements are reached by index
 * into objects and texts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
	public Rigidbody rigid;
	public Image healthImage,randomImage;
	public Sprite[] randoms;
	public Transform tractor;
	public GameObject[] objects;
	public Text[] texts;
	public Button watchButton;
	public AudioClip[] sounds;
	public CarAudio carSound;
	public CarController carControl;
	public CarInputMobile inputMobile;

	/// <summary>
	/// ReduceHealth subtracts ten times its argument, and the health bar shows
	/// currentHealth/totalHealth.
	/// </summary>
	private float totalHealth=100f,currentHealth=100f;
	/// <summary>
	/// Indices 0-23 hold the best stars per mission (mission n at n-1), 24 is advanced past the
	/// current mission on a win, 25 is the current mission number and 26 is the spendable point
	/// count.
	/// </summary>
	private int[] webstorage;
	private Ads adScript;
	private AudioSource sounder;
	/// <summary>
	/// Counts the Finish-tagged triggers this object currently overlaps; parking is judged only
	/// when the count reaches 2.
	/// </summary>
	private int currentEnter;
	private string url="market://details?id=com.elrerex.braveboyhd";
	private int countdownTime;
	/// <summary>
	/// parking holds GameTimer during the finish wait, and courtineStarted keeps FinishGame from
	/// starting twice.
	/// </summary>
	private bool parking,paused,crashed,gameFinished,courtineStarted;

	private void Start()
	{
		// timeScale is static and survives scene loads, so a scene loaded while paused would
		// otherwise start frozen.
		Time.timeScale=1f;
		webstorage=ES2.LoadArray<int>("AppTractor");
		sounder=GetComponent<AudioSource>();
		adScript=GameObject.Find("Ads").GetComponent<Ads>();

		SetRandomGame();

		texts[0].text=webstorage[26].ToString();
		texts[4].text="Mission "+webstorage[25];

		// For a mission outside 1-24 no case matches, and both objects keep their scene positions.
		switch(webstorage[25])
		{
		case 1:
			SetTractorPos (-19.72f,-29.29f,0f);
			SetManagerPos (-24.85f,18.41f,0f);
			break;
		case 2:
			SetTractorPos (-24.85f,14.89f,0f);
			SetManagerPos (-61.65f,16.93f,180f);
			break;
		case 3:
			SetTractorPos (-60.11f,18.42f,67f);
			SetManagerPos (-3.19f,-7.21f,340f);
			break;
		case 4:
			SetTractorPos (-2.53f,-3.67f,180f);
			SetManagerPos (-92.41f,-31.8f,0f);
			break;
		case 5:
			SetTractorPos (-97.3f,-30.8f,0f);
			SetManagerPos (-89.87f,30.91f,181f);
			break;
		case 6:
			SetTractorPos (-93.82f,28.33f,210f);
			SetManagerPos (-56f,-6.1f,0f);
			break;
		case 7:
			SetTractorPos (-55.1f,-5.5f,0f);
			SetManagerPos (-89.3f,-9.7f,134f);
			break;
		case 8:
			SetTractorPos (-96.42f,29.31f,180f);
			SetManagerPos (-3.36f,-31.4f,270f);
			break;
		case 9:
			SetTractorPos (-42.36f,-12.34f,180f);
			SetManagerPos (-56.04f,-58.44f,270f);
			break;
		case 10:
			SetTractorPos (-56.2f,-52.56f,90f);
			SetManagerPos (19.25f,-62.53f,270f);
			break;
		case 11:
			SetTractorPos (22.37f,-61.23f,270f);
			SetManagerPos (-39.75f,34.41f,180f);
			break;
		case 12:
			SetTractorPos (-38.78f,36.31f,180f);
			SetManagerPos (32.47f,54.06f,90f);
			break;
		case 13:
			SetTractorPos (31.37f,52.46f,180f);
			SetManagerPos (-23.8f,-66.8f,270f);
			break;
		case 14:
			SetTractorPos (-22.43f,-66.83f,0);
			SetManagerPos (6.18f,83.76f,90f);
			break;
		case 15:
			SetTractorPos (30.2f,82.34f,180f);
			SetManagerPos (9.93f,36.05f,90f);
			break;
		case 16:
			SetTractorPos (28.97f,81.56f,180f);
			SetManagerPos (-47.52f,-11.5f,180f);
			break;
		case 17:
			SetTractorPos (29.3f,-101.8f,0f);
			SetManagerPos (17.7f,-77.7f,135f);
			break;
		case 18:
			SetTractorPos (18.4f,-76f,105f);
			SetManagerPos (42.19f,-27.3f,135f);
			break;
		case 19:
			SetTractorPos (37.8f,-27.7f,270f);
			SetManagerPos (-63.45f,-44.9f,155f);
			break;
		case 20:
			SetTractorPos (-62.4f,-46.6f,0f);
			SetManagerPos (47.04f,10.2f,135f);
			break;
		case 21:
			SetTractorPos (43.65f,11.02f,0f);
			SetManagerPos (72f,112.3f,315f);
			break;
		case 22:
			SetTractorPos (64.8f,116.9f,0f);
			SetManagerPos (63.6f,97.1f,180f);
			break;
		case 23:
			SetTractorPos (63.6f,91.6f,180f);
			SetManagerPos (-63.8f,91.1f,0f);
			break;
		case 24:
			SetTractorPos (6.68f,78.43f,180f);
			SetManagerPos (33.04f,-100.17f,0f);
			break;
		}

		countdownTime=GetCountdownTime();
		// Started by name so that StopCoroutine("GameTimer") elsewhere can stop it.
		StartCoroutine("GameTimer");
	}

	private void SetRandomGame()
	{
		// Cases 0-4 each pair a link with the sprite at the same index in randoms.
		switch(Random.Range(0,6))
		{
		case 0:
			url="market://details?id=com.elrerex.cityrunhd";
			randomImage.sprite=randoms[0];
			break;
		case 1:
			url="market://details?id=com.elrerex.rfc";
			randomImage.sprite=randoms[1];
			break;
		case 2:
			url="market://details?id=com.elrerex.if2";
			randomImage.sprite=randoms[2];
			break;
		case 3:
			url="market://details?id=com.elrerex.nightmare";
			randomImage.sprite=randoms[3];
			break;
		case 4:
			url="market://details?id=com.elrerex.zombieslayer";
			randomImage.sprite=randoms[4];
			break;
		}
	}

	public void RandomGame()
	{
		Application.OpenURL(url);
	}

	private void SetTractorPos(float x,float z,float angle)
	{
		// The tractor sits at a fixed height of 0.3 and turns only about the vertical axis.
		tractor.position=new Vector3(x,0.3f,z);
		tractor.eulerAngles=new Vector3(0f,angle,0f);
	}

	private void SetManagerPos(float x,float z,float angle)
	{
		transform.position=new Vector3(x,0.1f,z);
		// The 270 tilt about x stays fixed while angle sets the heading that OnTriggerStay
		// compares.
		transform.eulerAngles=new Vector3(270f,angle,0f);
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored after a finish or crash so that the pause panel cannot cover the
			// result screens.
			if(gameFinished || crashed)return;
			if(paused)ResumeGame();
			else PauseGame();
		}
	}

	public void PauseGame()
	{
		SetPauseResume(true,0);
	}

	public void ResumeGame()
	{
		SetPauseResume(false,1);
	}

	private void SetPauseResume(bool b,int i)
	{
		objects[0].SetActive(b);
		// A scale of 0 also halts the WaitForSeconds waits in GameTimer and FinishGame, which
		// freezes the countdown while paused.
		Time.timeScale=i;
		objects[2].SetActive(!b);
		paused=b;
		carSound.enabled=!b;
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Finish")
			currentEnter++;
	}

	private void OnTriggerStay(Collider other)
	{
		if(currentEnter==2)
		{
			// DeltaAngle gives the shortest difference, so headings of 358 and 5 differ by 7 and
			// pass, while 355 and 5 differ by 10 and fail.
			if(Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y,other.transform.eulerAngles.y))<10f)
			{
				if(!courtineStarted)
				{
					courtineStarted=true;
					StartCoroutine("FinishGame");
				}
			}
			else
			{
				// Turning out of the allowed angle during the hold cancels it and clears parking.
				if(courtineStarted)StopCine();
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if(other.tag=="Finish")
		{
			// Leaving any Finish trigger cancels a running hold, and objects[12] reappears once
			// neither trigger is overlapped.
			currentEnter--;
			if(currentEnter==0)objects[12].SetActive(true);
			StopCine();
		}
	}

	private void StopCine()
	{
		parking=false;
		courtineStarted=false;
		StopCoroutine("FinishGame");
		objects[1].SetActive(false);
	}

	public void ReduceHealth(float f)
	{
		// For example, f=2.5 removes 25, leaving 75 and a fill of 0.75; the crash runs at or below
		// zero.
		currentHealth-=f*10;
		healthImage.fillAmount=currentHealth/totalHealth;
		if(currentHealth<=0f)
		{
			CrashedScreen("You Crashed!");
		}
	}

	IEnumerator FinishGame()
	{
		parking=true;
		// parking is set first so GameTimer stops counting, and the 0.7 second delay lets StopCine
		// cancel before any UI changes.
		yield return new WaitForSeconds(0.7f);
		objects[12].SetActive(false);
		objects[1].SetActive(true);
		for(int i=5;i>0;i--)
		{
			texts[3].text="Wait for "+i+" seconds";
			yield return new WaitForSeconds(1f);
		}

		StopCoroutine("GameTimer");
		gameFinished=true;
		sounder.PlayOneShot(sounds[0]);

		// Stars come from the bar fill: 0.5 gives one, 0.7 gives two, and only above 0.99, which
		// is full health in practice, gives three.
		float f=healthImage.fillAmount;
		int starArchieved=0;
		if(f>0.33f)
		{
			objects[9].SetActive(true);
			starArchieved++;
		}
		if(f>0.66f)
		{
			objects[10].SetActive(true);
			starArchieved++;
		}
		if(f>0.99f)
		{
			objects[11].SetActive(true);
			starArchieved++;
		}

		// Index 24 advances only when the mission just won equals it, so replaying an earlier
		// mission leaves it unchanged.
		if(webstorage[24]==webstorage[25])
		{
			webstorage[24]++;
		}
		// Best stars are only raised, never lowered; mission 3, for example, writes index 2.
		if(starArchieved>webstorage[webstorage[25]-1])
		{
			webstorage[webstorage[25]-1]=starArchieved;
		}
		ES2.Save(webstorage,"AppTractor");

		carSound.enabled=false;
		objects[1].SetActive(false);
		objects[2].SetActive(false);
		objects[4].SetActive(true);
		SetCompletePublics(true);
	}

	private void SetCompletePublics(bool win)
	{
		// Mission 24 shows objects[8] even on a win, the same panel that is shown after
		// abandoning.
		if(win && webstorage[25]!=24)
		{
			objects[7].SetActive(true);
		}
		else objects[8].SetActive(true);

		adScript.show(true);
		objects[3].SetActive(true);
	}

	private void CrashedScreen(string s)
	{
		// This guard makes further hits or a timeout run the crash only once, until SpendPoint
		// clears it.
		if(crashed)return;
		crashed=true;
		StopCoroutine("GameTimer");
		objects[2].SetActive(false);
		texts[1].text=s;
		sounder.PlayOneShot(sounds[1]);
		inputMobile.SetInputs(1f);
		rigid.velocity=Vector3.zero;

		// The delayed step switches the inputs to 0 and zeroes the velocity again.
		Invoke("CrashDetails",1f);
	}

	private void CrashDetails()
	{
		inputMobile.SetInputs(0f);
		rigid.velocity=Vector3.zero;
		carSound.enabled=false;
		objects[5].SetActive(true);
	}

	IEnumerator GameTimer()
	{
		// The count runs inclusively down to 0, so 40 gives 41 ticks shown as 00:40 through 00:07
		// to 00:00.
		for(int i=countdownTime;i>-1;i--)
		{
			texts[2].text=i>9 ?"00:"+i:"00:0"+i;
			yield return new WaitForSeconds(1f);
			// While parking, the countdown halts after the current tick until parking clears.
			while(parking)
			{
				yield return null;
			}
		}
		CrashedScreen("Time's Up!");
	}
	
	public void AbondonProgress()
	{
		sounder.Play();
		objects[5].SetActive(false);
		objects[6].SetActive(true);
		SetCompletePublics(false);
	}

	public void SpendPoint()
	{
		// With no points left the retry does nothing.
		if(webstorage[26]==0)return;
		sounder.Play();
		crashed=false;
		webstorage[26]--;
		texts[0].text=webstorage[26].ToString();
		ES2.Save(webstorage,"AppTractor");
		carControl.ResetVehicle();
		carSound.enabled=true;
		// A retry gets half the mission time by integer division, so 40 becomes 20 and 41 also
		// becomes 20.
		countdownTime=GetCountdownTime()/2;
		currentHealth=totalHealth;
		healthImage.fillAmount=currentHealth/totalHealth;
		objects[5].SetActive(false);
		objects[2].SetActive(true);
		StartCoroutine("GameTimer");
	}

	public void WatchVideo()
	{
		adScript.show(false);
		watchButton.interactable=false;
	}

	public void PlusPoint()
	{
		webstorage[26]++;
		texts[0].text=webstorage[26].ToString();
		ES2.Save(webstorage,"AppTractor");
	}

	public void NextLevel()
	{
		// The mission number is saved before loading; after the increment, 1-8 loads Area1, 9-16
		// loads Area2 and 17 or more loads Area3, so finishing mission 8 loads Area2.
		webstorage[25]++;
		ES2.Save(webstorage,"AppTractor");
		sounder.Play();
		if(webstorage[25]>8)
		{
			if(webstorage[25]>16)
				Application.LoadLevel("Area3");
			else
				Application.LoadLevel("Area2");
		}
		else Application.LoadLevel("Area1");
	}

	private int GetCountdownTime()
	{
		// Time limit in seconds per mission; any mission outside 1-24 gets 50.
		switch(webstorage[25])
		{
		case 1:
			return 40;
		case 2:
			return 36;
		case 3:
			return 44;
		case 4:
			return 48;
		case 5:
			return 42;
		case 6:
			return 44;
		case 7:
			return 36;
		case 8:
			return 42;
		case 9:
			return 36;
		case 10:
			return 42;
		case 11:
			return 44;
		case 12:
			return 34;
		case 13:
			return 44;
		case 14:
			return 40;
		case 15:
			return 36;
		case 16:
			return 44;
		case 17:
			return 28;
		case 18:
			return 32;
		case 19:
			return 34;
		case 20:
			return 38;
		case 21:
			return 28;
		case 22:
			return 40;
		case 23:
			return 38;
		case 24:
			return 32;
		}
		return 50;
	}
}
