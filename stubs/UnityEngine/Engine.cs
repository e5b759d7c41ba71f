// Stand-in for the Unity engine: the frame loop, message dispatch, coroutines, invokes, cloning and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player loop of the stand-in. The Player (or a test) calls Frame once per frame.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<GameObject> s_keep = new HashSet<GameObject>();
		static readonly List<KeyValuePair<string, bool>> s_levelQueue = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Builds a scene by name; set by the Player. Returns false when no such scene exists.</summary>
		public static Func<string, bool> SceneBuilder;
		/// <summary>The name of the scene last loaded (not additively).</summary>
		public static string loadedLevelName = "";

		class InvokeEntry
		{
			public MonoBehaviour owner; public string method; public float due; public float repeat;
		}

		/// <summary>Destroys every object and clears all state (tests start each from nothing).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear();
			s_destroyQueue.Clear(); s_keep.Clear(); s_levelQueue.Clear();
			s_quit = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
		}

		// ---------------------------------------------------------------- frame loop
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			RunInvokes();
			MonoBehaviour[] list = s_behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
			{
				if (!Runs(mb) || mb.m_started) continue;
				mb.m_started = true;
				CallLifecycle(mb, "Start");
			}
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.m_started) Call(mb, "Update");
			StepCoroutines(false);
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.m_started) Call(mb, "LateUpdate");
			Render();
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (Runs(mb)) Call(mb, "OnGUI");
			GUI.EndFrame();
			StepCoroutines(true);
			// Objects destroyed with no delay are removed only here, after rendering and OnGUI. So
			// this frame they still get render messages and OnGUI, unlike Unity, which destroys
			// them before rendering.
			ProcessDestroys();
			ProcessLevels();
			Input.EndFrame();
			if (s_quit) { s_quit = false; Quit(); throw new EngineQuit(); }
		}

		static bool s_quit;
		/// <summary>Application.Quit: the game ends when the frame is over.</summary>
		internal static void RequestQuit() { s_quit = true; }

		/// <summary>The game's end: every script gets OnApplicationQuit, then every object of the scene is destroyed (OnDisable, OnDestroy).</summary>
		public static void Quit()
		{
			SendToScripts("OnApplicationQuit", null);
			foreach (GameObject r in Roots()) DestroyNow(r);
		}

		/// <summary>Sends an application message (OnApplicationQuit, OnApplicationPause) to every script of the scene.</summary>
		public static void SendToScripts(string name, object value)
		{
			foreach (Object o in FindObjectsOfType(typeof(MonoBehaviour))) SendTo((Component)o, name, value);
		}

		/// <summary>
		/// Nothing is drawn; each enabled camera's scripts get their render messages, by depth, and
		/// once a camera has rendered every script gets OnRenderObject (once a frame).
		/// </summary>
		static void Render()
		{
			GL.BeginFrame();
			List<Camera> cams = new List<Camera>();
			foreach (Object o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) cams.Add((Camera)o);
			cams.Sort((a, b) => a.depth.CompareTo(b.depth));
			foreach (Camera cam in cams)
			{
				Camera.current = cam;
				foreach (Component c in cam.gameObject.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					// OnPreRender and OnPostRender come back to back with nothing drawn between
					// them. Render sends no other camera message, such as OnRenderImage, which
					// Unity sends to a camera's scripts.
					if (mb != null && Runs(mb)) { Call(mb, "OnPreRender"); Call(mb, "OnPostRender"); }
				}
			}
			Camera.current = null;
			if (cams.Count > 0)
				foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (Runs(mb)) Call(mb, "OnRenderObject");
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_destroyed && mb.m_enabled && mb.m_awoken && mb.gameObject.activeInHierarchy;
		}

		static void CallLifecycle(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			object r = Invoke(m, mb, null);
			IEnumerator e = r as IEnumerator;
			if (e != null) StartCoroutine(mb, e, name);
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m != null) Invoke(m, mb, null);
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// The engine logs an exception from a script and goes on with the next one.
				Exception inner = e.InnerException ?? e;
				if (inner is EngineQuit) throw inner;
				Debug.LogException(inner);
				// With ThrowExceptions set, the exception leaves the frame, and the scripts after
				// it in the same pass do not run. Unity always logs and carries on.
				if (ThrowExceptions) throw inner;
				return null;
			}
		}

		/// <summary>When true, an exception in a script stops the frame (tests set it).</summary>
		public static bool ThrowExceptions;

		/// <summary>Thrown to leave the frame loop (Application.Quit).</summary>
		public class EngineQuit : Exception { }

		// ---------------------------------------------------------------- registration and activation
		internal static void Register(GameObject go) { s_objects.Add(go); }

		internal static void MakeSceneObject(GameObject go)
		{
			go.m_isAsset = false;
			s_objects.Add(go);
			foreach (Component c in go.m_components) if (c is MonoBehaviour) s_behaviours.Add((MonoBehaviour)c);
			foreach (Transform t in go.transform.m_children) MakeSceneObject(t.gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || go.m_isAsset) return;
			s_behaviours.Add(mb);
			if (go.activeInHierarchy) Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				CallLifecycle(mb, "Awake");
				if (mb.m_destroyed) return;
			}
			if (mb.m_enabled && !mb.m_onEnableCalled && mb.gameObject.activeInHierarchy)
			{
				mb.m_onEnableCalled = true;
				CallLifecycle(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.m_onEnableCalled)
			{
				mb.m_onEnableCalled = false;
				CallLifecycle(mb, "OnDisable");
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.m_isAsset) return;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				if (nowActive) Activate(mb);
				else { Deactivate(mb); StopCoroutines(mb, null); }
			}
			foreach (Transform t in go.transform.m_children.ToArray())
				if (t.gameObject.m_activeSelf) ActivationChanged(t.gameObject, nowActive);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.gameObject == null || mb.gameObject.m_isAsset || !mb.gameObject.activeInHierarchy) return;
			if (mb.m_enabled) Activate(mb); else Deactivate(mb);
		}

		// ---------------------------------------------------------------- destruction
		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroys()
		{
			for (int i = 0; i < s_destroyQueue.Count; i++)
			{
				KeyValuePair<Object, float> e = s_destroyQueue[i];
				if (e.Value > Time.time) continue;
				s_destroyQueue.RemoveAt(i--);
				DestroyNow(e.Key);
			}
		}

		public static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.m_children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.m_destroyed = true;
				s_objects.Remove(go);
				s_keep.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				DestroyComponent(comp);
				comp.gameObject.m_components.Remove(comp);
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (!c.gameObject.m_isAsset)
				{
					Deactivate(mb);
					if (mb.m_awoken) CallLifecycle(mb, "OnDestroy");
				}
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
				s_behaviours.Remove(mb);
			}
			c.m_destroyed = true;
		}

		internal static void KeepOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) s_keep.Add(go.transform.root.gameObject);
		}

		// ---------------------------------------------------------------- levels
		internal static void QueueLevel(string name, bool additive)
		{
			s_levelQueue.Add(new KeyValuePair<string, bool>(name, additive));
		}

		static void ProcessLevels()
		{
			while (s_levelQueue.Count > 0)
			{
				KeyValuePair<string, bool> e = s_levelQueue[0];
				s_levelQueue.RemoveAt(0);
				LoadLevelNow(e.Key, e.Value);
			}
		}

		/// <summary>Loads a scene at once: a plain load destroys every object not kept first.</summary>
		public static bool LoadLevelNow(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in s_objects.ToArray())
					if (Object.Alive(go) && go.transform.parent == null && !s_keep.Contains(go)) DestroyNow(go);
				loadedLevelName = name;
			}
			Debug.Log("[engine] load scene " + name + (additive ? " (additive)" : ""));
			if (SceneBuilder != null && SceneBuilder(name)) return true;
			// A scene with no builder (a map or another art scene) is a blank object under its name.
			new GameObject(name);
			// Any scene name therefore loads and gives true, and a plain load has already
			// destroyed the scene's objects above. Unity instead logs an error and loads nothing
			// for a scene that is not in the build.
			return true;
		}

		// ---------------------------------------------------------------- finding
		internal static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in s_objects)
			{
				if (!Object.Alive(go) || go.name != parts[0] || !go.activeInHierarchy) continue;
				if (rooted && go.transform.parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>The scene's root objects, in creation order.</summary>
		public static GameObject[] Roots()
		{
			return s_objects.Where(g => Object.Alive(g) && g.transform.parent == null).ToArray();
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_objects)
			{
				if (!Object.Alive(go) || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		public static Type FindType(string name)
		{
			Type t;
			if (s_types.TryGetValue(name, out t)) return t;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = asm.GetType(name, false);
				if (t != null) break;
			}
			if (t == null)
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (asm.IsDynamic) continue;
					Type[] types;
					try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
					t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
					if (t != null) break;
				}
			s_types[name] = t;
			return t;
		}

		// ---------------------------------------------------------------- messages
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			foreach (MethodInfo m in Methods(type, name)) if (m.GetParameters().Length == args) return m;
			return null;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			MethodInfo[] ms;
			if (s_methods.TryGetValue(key, out ms)) return ms;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			ms = list.ToArray();
			s_methods[key] = ms;
			return ms;
		}

		/// <summary>Calls the method of that name on every component of the object; true when one received it.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy && !go.m_isAsset) return false;
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c.m_destroyed) continue;
				MethodInfo m = PickOverload(Methods(c.GetType(), name), value);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
				object r = Invoke(m, c, args);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			}
			return received;
		}

		static MethodInfo PickOverload(MethodInfo[] ms, object value)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0) none = none ?? m;
				else if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) one = one ?? m;
			}
			return value != null ? (one ?? none) : (none ?? one);
		}

		/// <summary>Calls a named method on one component (UICamera and Invoke use it).</summary>
		public static bool SendTo(Component c, string name, object value)
		{
			MethodInfo m = PickOverload(Methods(c.GetType(), name), value);
			if (m == null) return false;
			Invoke(m, c, m.GetParameters().Length == 0 ? null : new object[] { value });
			return true;
		}

		// ---------------------------------------------------------------- invokes
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			s_invokes.RemoveAll(e => e.owner == (object)mb && (method == null || e.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			return s_invokes.Any(e => e.owner == (object)mb && e.method == method);
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.due > Time.time || !s_invokes.Contains(e)) continue;
				if (e.repeat > 0f) e.due += e.repeat; else s_invokes.Remove(e);
				if (e.owner.m_destroyed) { s_invokes.Remove(e); continue; }
				MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else Invoke(m, e.owner, null);
			}
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
		{
			Coroutine co = new Coroutine(owner, routine, name);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (co.owner == (object)owner && (name == null || co.name == name)) { co.done = true; s_coroutines.Remove(co); }
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (co.owner == (object)owner && co.root == routine) { co.done = true; s_coroutines.Remove(co); }
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.done || co.endOfFrame != endOfFrame) continue;
				if (co.owner.m_destroyed) { co.done = true; s_coroutines.Remove(co); continue; }
				if (!co.Ready()) continue;
				Step(co);
			}
		}

		static void Step(Coroutine co)
		{
			co.wait = null; co.endOfFrame = false; co.resumeFrame = Time.frameCount + 1; co.resumeTime = -1f;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					if (e is EngineQuit) throw;
					Debug.LogException(e);
					co.done = true;
					s_coroutines.Remove(co);
					if (ThrowExceptions) throw;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; s_coroutines.Remove(co); return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
				if (cur is WaitForSeconds) co.resumeTime = Time.time + ((WaitForSeconds)cur).m_seconds;
				else if (cur is WaitForEndOfFrame) { co.endOfFrame = true; co.resumeFrame = Time.frameCount; }
				else if (cur is Coroutine || cur is WWW || cur is AsyncOperation) co.wait = cur;
				return;
			}
		}

		// ---------------------------------------------------------------- cloning
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (srcGo == null)
			{
				Object copy = (Object)CloneValue(original, new Dictionary<object, object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject dst = CreateShell(srcGo, map);
			CopyFields(map);
			dst.name = srcGo.name + "(Clone)";
			if (position.HasValue) dst.transform.position = position.Value;
			if (rotation.HasValue) dst.transform.rotation = rotation.Value;
			MakeSceneObject(dst);
			if (dst.activeInHierarchy) ActivationChanged(dst, true);
			if (original is Component) return (Object)map[original];
			return dst;
		}

		/// <summary>Copies a hierarchy without registering it (used for clones and for assets).</summary>
		static GameObject CreateShell(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.m_activeSelf = src.m_activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = dst;
				dst.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.m_children)
			{
				GameObject child = CreateShell(t.gameObject, map);
				child.transform.m_parent = dst.transform;
				dst.transform.m_children.Add(child.transform);
			}
			return dst;
		}

		static void CopyFields(Dictionary<object, object> map)
		{
			foreach (KeyValuePair<object, object> kv in map.ToArray())
			{
				Component src = kv.Key as Component;
				if (src == null) continue;
				Component dst = (Component)kv.Value;
				if (src is Transform)
				{
					Transform s = (Transform)src, d = (Transform)dst;
					d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
					continue;
				}
				if (src is Behaviour) ((Behaviour)dst).m_enabled = ((Behaviour)src).m_enabled;
				CopyObjectFields(src, dst, map, IsStubType(src.GetType()));
			}
		}

		static bool IsStubType(Type t)
		{
			return t.Assembly == typeof(Engine).Assembly;
		}

		static void CopyObjectFields(object src, object dst, Dictionary<object, object> map, bool all)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool stub = all || IsStubType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = f.GetValue(src);
					if (!stub && !Serializable(f.FieldType)) continue;
					f.SetValue(dst, CloneValue(v, map, false));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Engine).Assembly) return true;
			return t.IsSerializable;
		}

		static object CloneValue(object v, Dictionary<object, object> map, bool top)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Type) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (!top && v is Object) return v;
			if (v is Delegate) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, false), i);
				return n;
			}
			if (v is IList && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CloneValue(e, map, false));
				return n;
			}
			if (v is IDictionary && t.IsGenericType)
			{
				IDictionary n = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)v) n[e.Key] = CloneValue(e.Value, map, false);
				return n;
			}
			if (t.IsValueType && t.Assembly != typeof(Engine).Assembly && !t.IsSerializable) return v;
			if (t.IsValueType && t.Assembly == typeof(Engine).Assembly) return v;
			if (!t.IsValueType && !t.IsSerializable && !IsStubType(t)) return v;
			object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[v] = copy;
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, b == typeof(Object) ? f.GetValue(v) : CloneValue(f.GetValue(v), map, false));
			return copy;
		}

		/// <summary>Makes a prefab: a hierarchy held by an asset, outside the scene.</summary>
		public static GameObject NewAssetObject(string name)
		{
			return new GameObject(name, true);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string name;
		internal readonly IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal object wait;
		internal int resumeFrame;
		internal float resumeTime = -1f;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner; this.name = name; root = routine;
			stack.Push(routine);
		}

		internal bool Ready()
		{
			if (Time.frameCount < resumeFrame && !endOfFrame) return false;
			if (resumeTime >= 0f && Time.time < resumeTime) return false;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps from 0 to 1 when the operation finishes, unlike Unity, which reports
		/// values in between while loading.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
		public int priority;
	}
}
