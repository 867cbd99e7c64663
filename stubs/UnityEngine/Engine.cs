// Stand-in for the Unity engine's player loop (UnityEngine): what the engine does between the
// scripts. Awake/OnEnable on creation, Start before the first Update, Update, coroutines,
// FixedUpdate, 2D trigger messages, Destroy and Application.LoadLevel at the end of the frame.
// The host (host/) builds the scene through SceneBuilder and calls Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds the scene's objects; called at start and on every Application.LoadLevel.</summary>
		public static Action SceneBuilder;
		/// <summary>Receives every log line and every exception a script throws.</summary>
		public static Action<string> Log = Console.WriteLine;
		/// <summary>Called when Application.LoadLevel takes effect, before the old scene's objects go.</summary>
		public static Action Unloading;
		public static int frame;
		public static bool quitRequested;
		/// <summary>Called after each script's Update, so the host can see changes made within a frame.</summary>
		public static Action AfterEachUpdate;
		internal static bool makingAssets;

		static long serials;
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static bool loading;
		static readonly List<CoroutineState> coroutines = new List<CoroutineState>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static bool loadRequested;
		static float fixedAccumulator;
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly Dictionary<Type, bool> triggerReceivers = new Dictionary<Type, bool>();

		static readonly List<Component> sceneComponents = new List<Component>();

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed); }

		/// <summary>The live components of type T in the scene, active or not, in creation order.</summary>
		public static IEnumerable<T> SceneComponents<T>() where T : Component
		{
			foreach (Component c in sceneComponents)
				if (c is T t && !c.destroyed) yield return t;
		}

		/// <summary>Prefabs and other assets made inside this call are not part of the scene.</summary>
		public static T MakeAsset<T>(Func<T> make)
		{
			bool was = makingAssets;
			makingAssets = true;
			try { return make(); } finally { makingAssets = was; }
		}

		internal static long Register(GameObject go)
		{
			if (!go.isAsset) scene.Add(go);
			return ++serials;
		}

		/// <summary>Builds the first scene, as the engine does when the player starts.</summary>
		public static void LoadFirstScene() { BuildScene(); }

		static void BuildScene()
		{
			loading = true;
			try { SceneBuilder?.Invoke(); }
			finally { loading = false; }
			List<Component> awake = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in awake)
				if (!c.destroyed && c.gameObject.activeInHierarchy) AwakeAndEnable(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (!c.gameObject.isAsset) sceneComponents.Add(c);
			if (c is MonoBehaviour mb && !c.gameObject.isAsset) behaviours.Add(mb);
			if (loading || makingAssets || c.gameObject.isAsset) { pendingAwake.Add(c); return; }
			if (c.gameObject.activeInHierarchy) AwakeAndEnable(c);
		}

		static void AwakeAndEnable(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			// Deactivating only stops coroutines here, and no OnDisable is ever sent. Unity calls
			// OnDisable on deactivation, on disable and on destroy.
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				if (active) AwakeAndEnable(mb);
				else StopCoroutines(mb, null);
			}
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (enabled && b is MonoBehaviour mb) AwakeAndEnable(mb);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			var key = (type, name, value == null);
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == (value == null ? 0 : 1) || (found == null && n <= 1)) found = m;
				}
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg);
			if (m != null) Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
		}

		internal static void LogException(Exception e)
		{
			// The script's own frame, as Unity's console shows it first.
			string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("at ")) ?? "";
			Log(e.GetType().Name + ": " + e.Message + " " + at);
		}

		// ---- coroutines ----

		class CoroutineState
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public Coroutine handle;
			public float resumeAt;
			public int yieldFrame;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			CoroutineState co = new CoroutineState { owner = owner, name = name, routine = routine, handle = new Coroutine() };
			if (owner.gameObject.activeInHierarchy)
			{
				Advance(co);
				if (!co.handle.done) coroutines.Add(co);
			}
			else
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.handle.done = true;
			}
			return co.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (CoroutineState co in coroutines)
				if (co.owner == (object)owner && (name == null || co.name == name)) co.handle.done = true;
		}

		// Runs the coroutine to its next yield (the next frame, or WaitForSeconds), or its end.
		static void Advance(CoroutineState co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); co.handle.done = true; return; }
			if (co.handle.done) return;
			if (!more) { co.handle.done = true; return; }
			co.yieldFrame = frame;
			// Any yielded value other than WaitForSeconds, including another coroutine's handle,
			// resumes on the next frame here. Unity waits for a yielded coroutine to finish.
			co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : float.MinValue;
		}

		static bool Ready(CoroutineState co) { return frame > co.yieldFrame && Time.time >= co.resumeAt; }

		static void RunCoroutines()
		{
			foreach (CoroutineState co in coroutines.ToArray())
			{
				if (co.handle.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.handle.done = true; continue; }
				if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.handle.done);
		}

		// ---- the frame ----

		/// <summary>Runs one frame of 1/60 s of real time.</summary>
		public static void Step()
		{
			frame++;
			Time.Advance(1f / 60f);
			Input.BeginFrame();
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				ForEachBehaviour("FixedUpdate");
			}
			// Trigger pairs are worked out once every frame, even a frame with no fixed step.
			// Unity works them out in each physics step after FixedUpdate.
			Triggers();
			// There is no LateUpdate pass, so a script's LateUpdate never runs here. Unity calls
			// LateUpdate every frame after Update.
			ForEachBehaviour("Update");
			RunCoroutines();
			EndOfFrame();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> toStart = behaviours.Where(b => !b.started && !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToList();
				if (toStart.Count == 0) return;
				foreach (MonoBehaviour b in toStart)
				{
					if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		static void ForEachBehaviour(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(b.GetType(), message, null);
				if (m == null) continue;
				try { m.Invoke(b, null); }
				catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
				if (message == "Update") AfterEachUpdate?.Invoke();
			}
		}

		static bool Live(Collider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		static bool Receives(Collider2D c)
		{
			foreach (Component x in c.gameObject.components)
			{
				if (!(x is MonoBehaviour) || x.destroyed) continue;
				Type t = x.GetType();
				if (!triggerReceivers.TryGetValue(t, out bool receives))
					triggerReceivers[t] = receives = FindMethod(t, "OnTriggerEnter2D", 1) != null || FindMethod(t, "OnTriggerExit2D", 1) != null;
				if (receives) return true;
			}
			return false;
		}

		static void Triggers()
		{
			List<Collider2D> all = SceneComponents<Collider2D>().Where(Live).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			// Any two overlapping live colliders on different objects form a pair, with no
			// Rigidbody2D or trigger flag checked. Unity sends trigger messages only when one
			// collider has a Rigidbody2D and one is a trigger.
			foreach (Collider2D a in all.Where(Receives))
				foreach (Collider2D b in all)
				{
					if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					now.Add(key);
				}
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) SendPair(pair, "OnTriggerEnter2D");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (Live(pair.Item1) && Live(pair.Item2)) SendPair(pair, "OnTriggerExit2D");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void SendPair((Collider2D, Collider2D) pair, string message)
		{
			SendTrigger(pair.Item1, pair.Item2, message);
			SendTrigger(pair.Item2, pair.Item1, message);
		}

		static void SendTrigger(Collider2D to, Collider2D other, string message)
		{
			if (!Live(to) || !Live(other)) return;
			// Only enabled scripts receive the message here. Unity also sends trigger messages to
			// disabled scripts.
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) Call(mb, message, other);
		}

		// ---- destroy, load ----

		internal static void ScheduleDestroy(Object obj) { destroyQueue.Add(obj); }

		static void EndOfFrame()
		{
			foreach (Object obj in destroyQueue) DestroyNow(obj);
			destroyQueue.Clear();
			if (loadRequested)
			{
				loadRequested = false;
				Unloading?.Invoke();
				foreach (GameObject go in scene.Where(g => !g.destroyed && g.transform.parent == null && !g.keepOnLoad).ToList())
					DestroyNow(go);
				BuildScene();
			}
			scene.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			sceneComponents.RemoveAll(c => c.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in go.Subtree())
				{
					// No OnDestroy is sent here. Unity calls OnDestroy on each destroyed script.
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
				}
				go.transform.DetachRaw();
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static void RequestLoad() { loadRequested = true; }

		// ---- Instantiate ----

		internal static GameObject Clone(GameObject src, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = makingAssets;
			bool wasLoading = loading;
			makingAssets = false;
			loading = true;
			GameObject root;
			try
			{
				root = CloneObjects(src, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			}
			finally { makingAssets = was; loading = wasLoading; }
			root.name = src.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			HashSet<GameObject> made = new HashSet<GameObject>(root.Subtree());
			List<Component> awake = pendingAwake.Where(c => made.Contains(c.gameObject)).ToList();
			pendingAwake.RemoveAll(awake.Contains);
			foreach (Component c in awake)
				if (!c.destroyed && c.gameObject.activeInHierarchy) AwakeAndEnable(c);
			return root;
		}

		static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			copy.activeSelfFlag = src.activeSelfFlag;
			map[src] = copy;
			map[src.transform] = copy.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in src.transform.children)
				CloneObjects(child.gameObject, map).transform.SetParentRaw(copy.transform);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform ft)
			{
				Transform tt = (Transform)to;
				tt.localPosition = ft.localPosition; tt.localRotation = ft.localRotation; tt.localScale = ft.localScale;
				return;
			}
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					// Public fields marked [NonSerialized] are copied from the source too. Unity's
					// Instantiate leaves them as the new instance's own initialisers set them.
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (t == typeof(MonoBehaviour) || t == typeof(Behaviour)) continue;
					object value = f.GetValue(from);
					if (TryCopy(value, map, engineType, out object copy)) f.SetValue(to, copy);
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabledRaw = b.enabled;
		}

		static bool TryCopy(object value, Dictionary<Object, Object> map, bool engineType, out object copy)
		{
			copy = value;
			if (value == null || value is string || value.GetType().IsValueType) return true;
			if (value is Object o) { copy = map.TryGetValue(o, out Object mapped) ? mapped : o; return true; }
			if (value is Array arr)
			{
				Array a = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
					if (TryCopy(arr.GetValue(i), map, engineType, out object e)) a.SetValue(e, i);
				copy = a;
				return true;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					if (TryCopy(item, map, engineType, out object e)) l.Add(e);
				copy = l;
				return true;
			}
			// A [Serializable] class value is shared with the source here. Unity's Instantiate
			// gives the clone its own copy of it.
			if (engineType || value.GetType().IsDefined(typeof(SerializableAttribute), false)) return true;
			return false;
		}
	}

	public class Coroutine : YieldInstruction { internal bool done; }
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
