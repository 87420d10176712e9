// Stand-in for the Unity engine (UnityEngine): a plain object model with Unity's life cycle
// (Awake, OnEnable, Start, Update, coroutines, OnDisable, OnDestroy), driven frame by frame by a host
// program through EngineHost. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		// A destroyed object compares equal to null and is false, as in Unity.
		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.ActiveObjects())
			{
				Component c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		// The components of type T (or the GameObjects, for T = GameObject) on active objects.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in EngineHost.ActiveObjects())
			{
				if (go is T g)
					list.Add(g);
				else
					list.AddRange(go.GetComponents<T>());
			}
			return list.ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			go.transform.root.gameObject.m_DontDestroy = true;
		}

		/// <summary>
		/// In this stub, destruction happens at once, with OnDisable and OnDestroy called before
		/// this returns; Unity's Destroy waits until the current Update loop has finished.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
				return;
			if (obj is GameObject go)
				EngineHost.DestroyObject(go);
			else if (obj is Component c)
				EngineHost.DestroyComponent(c);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		Transform m_Transform;

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineHost.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf)
					return false;
				return m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is Behaviour b)
				EngineHost.RefreshBehaviour(b);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && c is T t)
					return t;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && c is T t)
					list.Add(t);
			}
			return list.ToArray();
		}

		// Calls the method of that name on every component that has it, private ones too.
		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>
		/// In this stub, a message that no component takes is skipped silently; Unity's SendMessage
		/// requires a receiver by default and logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (c.m_Destroyed)
					continue;
				MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName);
				if (m == null)
					continue;
				m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}
	}

	public class Transform : Component
	{
		Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		/// <summary>
		/// This stub keeps the local position, scale and rotation as they are; by default, Unity's
		/// SetParent and parent setter change them so that the world position stays.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = newParent;
			if (newParent != null)
				newParent.m_Children.Add(this);
			EngineHost.Refresh(gameObject);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_On;
		internal bool m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				EngineHost.RefreshBehaviour(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// This stub starts the routine and runs it to its first yield even on an inactive object,
		/// unlike Unity, which refuses with an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal int m_Frame;
		internal float m_ResumeTime;
		internal bool m_EndOfFrame;
		internal bool m_Done;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	/// <summary>
	/// The host's side of the engine: it registers scene builders, loads the first scene, runs
	/// frames, presses keys and sends the application's pause and quit.
	/// </summary>
	public static class EngineHost
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static bool s_Loading;
		static string s_PendingScene;
		static int s_Frame;

		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string sceneName, Action build)
		{
			s_Scenes[sceneName] = build;
		}

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.activeInHierarchy)
					yield return go;
			}
		}

		internal static MethodInfo FindMethod(Type type, string methodName)
		{
			if (s_Methods.TryGetValue((type, methodName), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
			}
			s_Methods[(type, methodName)] = found;
			return found;
		}

		static object Call(Component c, string methodName, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), methodName);
			if (m == null || m.GetParameters().Length != args.Length)
				return null;
			try
			{
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchRethrow(e.InnerException);
				return null;
			}
		}

		static void ExceptionDispatchRethrow(Exception e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
		}

		// Brings each behaviour of the object and its children in line with its active state.
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is Behaviour b)
					RefreshBehaviour(b);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			if (s_Loading || b.m_Destroyed)
				return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.m_Awoken)
			{
				b.m_Awoken = true;
				Call(b, "Awake");
			}
			bool on = active && b.enabled;
			if (on && !b.m_On)
			{
				b.m_On = true;
				Call(b, "OnEnable");
			}
			else if (!on && b.m_On)
			{
				b.m_On = false;
				Call(b, "OnDisable");
			}
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyObject(child.gameObject);
			foreach (Component c in go.m_Components.ToArray())
				DestroyComponent(c);
			go.m_Destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.m_Children.Remove(go.transform);
			s_Objects.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed)
				return;
			c.m_Destroyed = true;
			if (c is Behaviour b)
			{
				if (b.m_On)
				{
					b.m_On = false;
					Call(b, "OnDisable");
				}
				if (b.m_Awoken)
					Call(b, "OnDestroy");
				if (b is MonoBehaviour mb)
					StopCoroutines(mb);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (co.m_Owner == owner)
					co.m_Done = true;
			}
		}

		static void Step(Coroutine co)
		{
			if (co.m_Done || !co.m_Routine.MoveNext())
			{
				co.m_Done = true;
				return;
			}
			object current = co.m_Routine.Current;
			co.m_Frame = s_Frame;
			co.m_EndOfFrame = current is WaitForEndOfFrame;
			// In this stub, any other yielded value, a Coroutine included, resumes on the next
			// frame; Unity waits for a yielded Coroutine to finish.
			co.m_ResumeTime = current is WaitForSeconds wait ? Time.time + wait.m_Seconds : 0f;
		}

		// Runs the coroutines that wait for this phase; those of inactive owners are dropped.
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
					continue;
				if (co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy)
				{
					co.m_Done = true;
					continue;
				}
				if (co.m_EndOfFrame != endOfFrame)
					continue;
				if (!endOfFrame && (co.m_Frame == s_Frame || Time.time < co.m_ResumeTime))
					continue;
				Step(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
		}

		static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				foreach (Component c in go.m_Components)
				{
					if (c is Behaviour b && b.m_On)
						list.Add(b);
				}
			}
			return list;
		}

		/// <summary>
		/// The first scene, built at once; later ones load through SceneManager.LoadSceneAsync.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.transform.parent == null && !go.m_DontDestroy && !go.m_Destroyed)
					DestroyObject(go);
			}
			int first = s_Objects.Count;
			s_Loading = true;
			try
			{
				s_Scenes[sceneName]();
			}
			finally
			{
				s_Loading = false;
			}
			// Awake and OnEnable only once the whole scene is built, so its fields are set first.
			foreach (GameObject go in s_Objects.GetRange(first, s_Objects.Count - first))
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is Behaviour b)
						RefreshBehaviour(b);
				}
			}
		}

		internal static void RequestScene(string sceneName)
		{
			s_PendingScene = sceneName;
		}

		public static void Frame(float deltaTime)
		{
			s_Frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;

			foreach (Behaviour b in LiveBehaviours())
			{
				if (b.m_On && !b.m_Started)
				{
					b.m_Started = true;
					if (Call(b, "Start") is IEnumerator routine)
						StartCoroutine((MonoBehaviour)b, routine);
				}
			}
			foreach (Behaviour b in LiveBehaviours())
			{
				if (b.m_On)
					Call(b, "Update");
			}
			RunCoroutines(false);
			RunCoroutines(true);
			Input.s_KeysDown.Clear();

			if (s_PendingScene != null)
			{
				string sceneName = s_PendingScene;
				s_PendingScene = null;
				LoadScene(sceneName);
			}
		}

		public static void KeyDown(KeyCode key)
		{
			Input.s_KeysDown.Add(key);
		}

		public static void ApplicationPause(bool pause)
		{
			foreach (Behaviour b in LiveBehaviours())
				Call(b, "OnApplicationPause", pause);
		}

		public static void ApplicationQuit()
		{
			foreach (Behaviour b in LiveBehaviours())
				Call(b, "OnApplicationQuit");
		}
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			// The scene changes at the end of the frame, with the builder the host registered.
			public static AsyncOperation LoadSceneAsync(string sceneName)
			{
				EngineHost.RequestScene(sceneName);
				// This operation is empty, so a coroutine that yields it resumes on the next
				// frame; Unity's resumes the coroutine once the load completes and reports isDone
				// and progress.
				return new AsyncOperation();
			}
		}
	}
}
