// Stands in for the Unity engine: the members that the game's scripts and the example call, with no rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene=new List<GameObject>();
		internal List<Component> components=new List<Component>();
		public string tag;
		public Transform transform;

		public GameObject(string name)
		{
			this.name=name;
			scene.Add(this);
			transform=AddComponent<Transform>();
		}

		public bool activeSelf{get;private set;}=true;

		public void SetActive(bool b)
		{
			activeSelf=b;
		}

		public static GameObject Find(string name)
		{
			return scene.Find(g=>g.activeSelf && g.name==name);
		}

		/// <summary>
		/// Adding calls only OnEnable, even on an inactive object; Unity calls Awake before it and
		/// holds both back while the object is inactive.
		/// </summary>
		public T AddComponent<T>() where T : Component,new()
		{
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			(c as Behaviour)?.Call("OnEnable",null);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string method,object value=null)
		{
			// A name with no matching method is ignored here, where Unity by default logs an error
			// when no script receives it.
			foreach(Behaviour b in components.OfType<MonoBehaviour>().ToList())b.Call(method,value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform{get{return gameObject.transform;}}
		public string tag{get{return gameObject.tag;}}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position,eulerAngles;
	}

	public class Behaviour : Component
	{
		internal const BindingFlags any=BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic;
		private bool on=true;

		public bool enabled
		{
			get{return on;}
			set{if(on!=value){on=value;Call(value?"OnEnable":"OnDisable",null);}}
		}

		internal void Call(string method,object value)
		{
			MethodInfo m=GetType().GetMethod(method,any);
			if(m!=null)m.Invoke(this,m.GetParameters().Length==0?null:new[]{value});
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string method)
		{
			IEnumerator body=(IEnumerator)GetType().GetMethod(method,any).Invoke(this,null);
			Engine.Resume(new Engine.Routine{owner=this,name=method,body=body});
		}

		public void StopCoroutine(string method)
		{
			Engine.routines.RemoveAll(r=>r.owner==this && r.name==method);
		}

		public void Invoke(string method,float time)
		{
			Engine.invokes.Add(new Engine.Routine{owner=this,name=method,at=Engine.now+Engine.Milliseconds(time)});
		}
	}

	// Stand-in only: what the engine's player loop does for the scripts, one frame a call.
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public long at;
			public int frame;
		}

		internal static List<Routine> routines=new List<Routine>(),invokes=new List<Routine>();
		internal static long now;
		private static int frames;

		public static void Frame(float seconds,KeyCode key=KeyCode.None)
		{
			Input.down=key;
			now+=Milliseconds(seconds*Time.timeScale);
			frames++;
			List<MonoBehaviour> live=GameObject.scene.Where(g=>g.activeSelf).SelectMany(g=>g.components.OfType<MonoBehaviour>()).Where(m=>m.enabled).ToList();
			foreach(MonoBehaviour m in live.Where(m=>!m.started))
			{
				m.started=true;
				m.Call("Start",null);
			}
			foreach(MonoBehaviour m in live)m.Call("Update",null);
			foreach(Routine r in routines.ToList())
			{
				if(routines.Contains(r) && r.frame<frames && r.at<=now)Resume(r);
			}
			foreach(Routine i in invokes.Where(i=>i.at<=now).ToList())
			{
				invokes.Remove(i);
				i.owner.Call(i.name,null);
			}
			Input.down=KeyCode.None;
		}

		internal static void Resume(Routine r)
		{
			routines.Remove(r);
			if(!r.body.MoveNext())return;
			WaitForSeconds w=r.body.Current as WaitForSeconds;
			r.at=now+(w==null?0:Milliseconds(w.seconds));
			r.frame=frames;
			routines.Add(r);
		}

		internal static long Milliseconds(float seconds)
		{
			return (long)Math.Round(seconds*1000);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds=seconds;
		}
	}

	public record struct Vector3(float x,float y,float z)
	{
		public static Vector3 zero{get{return new Vector3();}}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("sound "+gameObject.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound "+clip.name);
		}

		public void Stop()
		{
			Console.WriteLine("sound stopped "+gameObject.name);
		}
	}

	public static class AudioListener
	{
		public static float volume=1f;
	}

	public static class Time
	{
		public static float timeScale=1f;
	}

	public static class Random
	{
		private static System.Random random=new System.Random();

		public static int Range(int min,int max)
		{
			return random.Next(min,max);
		}
	}

	public static class Application
	{
		private static List<string> levels=new List<string>();
		public static int loadedLevel{get;private set;}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open "+url);
		}

		public static void LoadLevel(string name)
		{
			// Any unknown name joins the level list here; Unity only loads levels added to the
			// build.
			if(!levels.Contains(name))levels.Add(name);
			LoadLevel(levels.IndexOf(name));
		}

		public static void LoadLevel(int index)
		{
			// Here the old scene is torn down at once and nothing is loaded in its place, while
			// Unity fills the scene from the level.
			loadedLevel=index;
			Console.WriteLine("load "+levels[index]);
			foreach(GameObject g in GameObject.scene)g.SendMessage("OnDestroy");
			GameObject.scene.Clear();
			Engine.routines.Clear();
			Engine.invokes.Clear();
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode down;

		public static bool GetKeyDown(KeyCode key)
		{
			return down==key;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float DeltaAngle(float current,float target)
		{
			// An exact 180-degree gap gives -180 here, where Unity returns 180.
			return ((target-current)%360f+540f)%360f-180f;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount=1f;
	}

	public class Text : Behaviour
	{
		public string text="";
	}

	public class Button : Behaviour
	{
		public bool interactable=true;
	}
}
