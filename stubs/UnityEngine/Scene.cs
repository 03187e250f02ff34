// Stand-in for the Unity player's scene and its frame loop: the live objects, MonoBehaviour messages in
// Unity's order (Awake, OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy), coroutines,
// Destroy at frame end and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int frame;

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject go in Subtree(child.gameObject)) yield return go;
		}

		/// <summary>The object and the children under it that are active themselves.</summary>
		static IEnumerable<GameObject> ActiveBranch(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				if (child.gameObject.activeSelf)
					foreach (GameObject go in ActiveBranch(child.gameObject)) yield return go;
		}

		internal static IEnumerable<Component> Live(Type type)
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
				.Where(c => type.IsInstanceOfType(c)).ToList();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		#region Messages
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethod);
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Runs a message; an exception is logged and kept, and the loop goes on, as in Unity.</summary>
		internal static void Invoke(MonoBehaviour mb, string name, object value = null, bool withValue = false)
		{
			MethodInfo m = withValue ? FindMethod(mb.GetType(), name, 1) : null;
			object[] args = m != null ? new[] { value } : null;
			if (m == null) m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, args);
				// Any message that returns an IEnumerator starts a coroutine here, Update and
				// OnGUI included; Unity runs only some messages, such as Start, as coroutines and
				// reports an error for Update.
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Host.Report(e.InnerException);
			}
		}

		/// <summary>Awake once, then OnEnable, for a component whose object became active.</summary>
		internal static void Activate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Invoke(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Invoke(mb, "OnEnable");
		}

		internal static void ActivityChanged(GameObject root, bool was)
		{
			if (root.destroyed || was == root.activeInHierarchy) return;
			foreach (GameObject go in ActiveBranch(root).ToList())
			{
				if (!was) foreach (Component c in go.components.ToList()) Activate(c);
				else foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			StopCoroutines(mb);
			if (mb.enabled && mb.awoken) Invoke(mb, "OnDisable");
		}
		#endregion

		#region Destroy, Instantiate
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = Subtree(go).ToList();
				if (go.activeInHierarchy)
				{
					foreach (GameObject g in ActiveBranch(go).ToList())
						foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
				}
				foreach (GameObject g in all)
				{
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
						Invoke(mb, "OnDestroy");
					foreach (Component c in g.components) { c.destroyed = true; StopCoroutines(c as MonoBehaviour); }
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && comp.gameObject.activeInHierarchy) Deactivate(mb);
				if (mb != null && mb.awoken) Invoke(mb, "OnDestroy");
				comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		/// <summary>Copies a GameObject (or a component's object) with its children and components;
		/// references inside the copy point at the copies. Public and [SerializeField] fields are copied,
		/// as Unity's serializer does.</summary>
		internal static Object Clone(Object original)
		{
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			if (copy.activeInHierarchy)
			{
				foreach (GameObject go in ActiveBranch(copy).ToList())
					foreach (Component c in go.components.ToList()) Activate(c);
			}
			return comp != null ? map[comp] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.SetActiveSilently(source.activeSelf);
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) { parent.children.Add(t); SetParentField(t, parent); }
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.owner = go;
				go.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static readonly FieldInfo parentField = typeof(Transform).GetField("parentTransform", BindingFlags.Instance | BindingFlags.NonPublic);

		static void SetParentField(Transform t, Transform parent) { parentField.SetValue(t, parent); }

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
					// Only arrays are copied and remapped; a List or other serializable class in a
					// field stays shared with the original here, while Unity's serializer gives
					// the copy its own.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			Object mapped;
			if (!ReferenceEquals(obj, null)) return map.TryGetValue(obj, out mapped) ? mapped : obj;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) c.Finish();
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Host.Report(e);
				more = false;
			}
			if (!more) { c.Finish(); return; }
			c.wait = c.routine.Current;
			c.yieldFrame = frame;
			WaitForSeconds seconds = c.wait as WaitForSeconds;
			if (seconds != null) c.resumeAt = Time.time + seconds.seconds;
			Coroutine child = c.wait as Coroutine;
			if (child != null && child.done) c.wait = null;
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is WaitForEndOfFrame) return false;
			Coroutine child = c.wait as Coroutine;
			if (child != null) return child.done;
			if (c.yieldFrame >= frame) return false;
			if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt - 1e-4f;
			WWW www = c.wait as WWW;
			if (www != null) { www.WaitDone(); return true; }
			AsyncOperation op = c.wait as AsyncOperation;
			return op == null || op.isDone;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.Finish(); continue; }
				if (endOfFrame ? c.wait is WaitForEndOfFrame : Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		#endregion

		/// <summary>One frame: Start for new behaviours, Update, coroutines, OnGUI, end-of-frame
		/// coroutines, then the objects destroyed during the frame go.</summary>
		internal static void RunFrame()
		{
			frame++;
			// What the host destroyed between frames goes before anything starts.
			DestroyPending();
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> fresh = Behaviours().Where(mb => mb.awoken && !mb.started && mb.enabled).ToList();
				if (fresh.Count == 0) break;
				foreach (MonoBehaviour mb in fresh)
				{
					if (mb.destroyed || mb.started || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					Invoke(mb, "Start");
				}
			}
			// This loop never sends FixedUpdate or LateUpdate, unlike Unity's player loop.
			SendToStarted("Update");
			RunCoroutines(false);
			SendToStarted("OnGUI");
			RunCoroutines(true);
			DestroyPending();
		}

		/// <summary>The message goes to each started behaviour that is still enabled and active.</summary>
		static void SendToStarted(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Invoke(mb, message);
			}
		}

		static void DestroyPending()
		{
			List<Object> pending = pendingDestroy.ToList();
			pendingDestroy.Clear();
			foreach (Object obj in pending) Object.DestroyImmediate(obj);
		}
	}
}
