// Stands in for the Unity player itself: the frame loop (Awake, OnEnable, Start, Update, coroutines, animation events, LateUpdate,
// end-of-frame Destroy and scene load), Instantiate's cloning, and the scenes and prefabs, which are not written:
// their objects are made with blank placeholders in their serialized fields. Driven by the Host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingLevel;
		internal static int frameCount;
		internal static double now;
		static Dictionary<string, Type> scenes = new Dictionary<string, Type>();
		static List<Action> posted = new List<Action>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly object Skip = new object();
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static Dictionary<string, object> SceneValues = new Dictionary<string, object>();
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "data");
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
		public static int screenWidth = 640, screenHeight = 1136;
		public static bool quit;
		public static string deviceId;	// the phone's id when the driver names one (Reset keeps it: a restart is the same phone)

		public static IEnumerable<GameObject> Roots { get { return roots.Where(g => !g.destroyed).ToArray(); } }

		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); scenes.Clear(); SceneValues.Clear(); prefabs.Clear();
			lock (posted) posted.Clear();
			pendingLevel = null; frameCount = 0; now = 0; quit = false;
			Time.deltaTime = 0; Application.loadedLevelName = null; Camera.fallback = null; AndroidJavaObject.activity = null;
			Input.Reset();
			Random.rnd = new System.Random(1);	// each test replays the same game
		}

		public static void RegisterScene(string name, Type rootType) { scenes[name] = rootType; }
		public static void Post(Action a) { lock (posted) posted.Add(a); }

		public static GameObject MakeRoot(Type t)
		{
			GameObject go = new GameObject(t.Name);
			go.SetActive(false);
			Component c = go.AddComponent(t);
			Apply(c, t.Name);
			if (c is MonoBehaviour) Fill((MonoBehaviour)c, t.Name, new List<MonoBehaviour>());
			go.SetActive(true);
			return go;
		}

		public static void Frame(float dt)
		{
			frameCount++;
			now += dt;
			Time.deltaTime = dt;
			Input.NextFrame();
			Action[] acts;
			lock (posted) { acts = posted.ToArray(); posted.Clear(); }
			foreach (Action a in acts) { try { a(); } catch (Exception e) { Report(e); } }

			List<MonoBehaviour> live = new List<MonoBehaviour>();
			List<Animation> anims = new List<Animation>();
			foreach (GameObject go in AllLive())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).live) live.Add((MonoBehaviour)c);
						else if (c is Animation) anims.Add((Animation)c);
			foreach (MonoBehaviour mb in live) if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start", null); }
			// No FixedUpdate message is ever sent in this stub, whereas Unity calls FixedUpdate
			// once per physics step, which can be several times or not at all in a frame.
			foreach (MonoBehaviour mb in live) if (mb.live && mb.started && !mb.destroyed) Send(mb, "Update", null);

			WWW.Settle();
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && (c.owner.destroyed || !c.owner.go.activeInHierarchy)) c.done = true;
				if (!c.done && Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Animation a in anims) if (!a.destroyed && a.enabled && a.gameObject.activeInHierarchy) a.Tick();

			foreach (MonoBehaviour mb in live) if (mb.live && mb.started && !mb.destroyed) Send(mb, "LateUpdate", null);

			while (destroyQueue.Count > 0)
			{
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
			if (pendingLevel != null) LoadLevelNow();
		}

		static void LoadLevelNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			Type t;
			if (!scenes.TryGetValue(name, out t)) { Debug.Log("Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject go in roots.ToArray()) if (!go.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			MakeRoot(t);
		}

		internal static IEnumerable<GameObject> AllLive()
		{
			Stack<Transform> todo = new Stack<Transform>();
			for (int i = roots.Count - 1; i >= 0; i--) todo.Push(roots[i].transform);
			while (todo.Count > 0)
			{
				Transform t = todo.Pop();
				yield return t.go;
				for (int i = t.children.Count - 1; i >= 0; i--) todo.Push(t.children[i]);
			}
		}

		// ---- messages ----
		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine(e);
		}

		internal static bool Send(MonoBehaviour mb, string name, object arg)
		{
			Type type = mb.GetType();
			string key = type.FullName + ":" + name + ":" + (arg != null);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo[] ms = t.GetMethods(Declared).Where(x => x.Name == name).ToArray();
					m = ms.FirstOrDefault(x => x.GetParameters().Length == (arg != null ? 1 : 0)) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
				}
				methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				// Any message whose method returns an IEnumerator runs as a coroutine here, Update
				// and LateUpdate included; Unity runs Start that way but reports an error for an
				// Update written as a coroutine.
				if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
			}
			catch (Exception e) { Report(e); }
			return true;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake", null); }
			if (mb.m_enabled && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable", null); }
		}

		// Called when go's activeInHierarchy has just turned on or off.
		internal static void Activate(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (on) { if (go.activeInHierarchy) Wake(mb); }
				else
				{
					mb.StopAllCoroutines();
					if (mb.live) { mb.live = false; Send(mb, "OnDisable", null); }
				}
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.go.activeSelf && (!on || t.go.activeInHierarchy)) Activate(t.go, on);
		}

		// ---- coroutines ----
		internal static void Step(Coroutine c)
		{
			while (true)
			{
				object y;
				try
				{
					if (!c.routine.MoveNext()) { Finish(c); return; }
					y = c.routine.Current;
				}
				catch (Exception e) { Report(e); Finish(c); return; }
				c.frame = frameCount + 1;
				c.until = 0;
				c.wait = null;
				if (y is WaitForSeconds) c.until = now + ((WaitForSeconds)y).seconds;
				else if (y is IEnumerator) y = c.owner.StartCoroutine((IEnumerator)y);
				if (y is Coroutine)
				{
					// A nested routine: this one goes on as soon as that one ends.
					if (((Coroutine)y).done) continue;
					((Coroutine)y).waiter = c;
				}
				// Here, WaitForFixedUpdate and any other yielded value not matched above only hold
				// the routine until the next frame, because c.frame is frameCount + 1 and c.wait
				// stays null; Unity resumes after WaitForFixedUpdate at the next physics step.
				if (y is Coroutine || y is WWW) c.wait = y;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			c.owner.routines.Remove(c);
			if (c.waiter != null && !c.waiter.done && c.waiter.wait == c) Step(c.waiter);
		}

		static bool Ready(Coroutine c)
		{
			if (frameCount < c.frame || now + 1e-6 < c.until) return false;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) return ((WWW)c.wait).isDone;
			return true;
		}

		// ---- destroy ----
		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) Activate(go, false);
				List<GameObject> all = new List<GameObject>();
				Stack<Transform> todo = new Stack<Transform>();
				todo.Push(go.transform);
				while (todo.Count > 0) { Transform t = todo.Pop(); all.Add(t.go); foreach (Transform ch in t.children) todo.Push(ch); }
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) { ((MonoBehaviour)c).StopAllCoroutines(); Send((MonoBehaviour)c, "OnDestroy", null); }
				foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
				if (go.transform.m_parent != null) go.transform.m_parent.children.Remove(go.transform); else roots.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp is Transform) { Debug.Log("Can't destroy Transform component of '" + comp.name + "'."); return; }
			MonoBehaviour m = comp as MonoBehaviour;
			if (m != null)
			{
				m.StopAllCoroutines();
				if (m.live) { m.live = false; Send(m, "OnDisable", null); }
				if (m.awoken) Send(m, "OnDestroy", null);
			}
			if (comp != null) comp.go.components.Remove(comp);
			o.destroyed = true;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) return original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map.ToArray())
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = position == null ? src.transform.rotation : rotation;
			if (root.activeInHierarchy) Activate(root, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.m_active = src.activeSelf;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.children) CloneTree(t.go, go.transform, map);
			return go;
		}

		// The stand-ins' own components keep all their state; the game's scripts copy what Unity serializes.
		static bool IsStub(Type t) { string a = t.Assembly.GetName().Name; return a == "UnityEngine" || a == "NGUI" || a == "SmoothMoves"; }
		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool stub = IsStub(t);
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (!stub && !Serialized(f)) continue;
					object v = CopyValue(f.GetValue(from), map, stub, 0);
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, bool raw, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			// For stub types raw is true, so a list, array or other reference held in their fields
			// is shared by the original and the clone rather than duplicated, whereas Unity gives
			// each instantiated built-in component its own state.
			if (raw || t.IsPrimitive || t.IsEnum || t.IsValueType || v is string) return v;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, false, depth + 1); if (e != Skip) n.SetValue(e, i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = CopyValue(e, map, false, depth + 1); n.Add(c == Skip ? null : c); }
				return n;
			}
			if (depth < 7 && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, map);
				return n;
			}
			return Skip;
		}

		// ---- placeholders ----
		// Fills the null serialized UnityEngine.Object fields of a scene or prefab script with blank placeholders,
		// and sets the values SceneValues gives for "Class.field" (a Type there picks the placeholder's type, null
		// keeps the field empty, an int sizes an array), "Class.field.member" (a member of that placeholder or of its
		// transform), "Class.field[i].member" (of an array's element i; "[]": of every element) and
		// "Class.field.children" (a Type[]: one child object under the placeholder or prefab for each, keyed
		// "Class.field.children[i]"). Each key may also start with the path the object was made under
		// ("Scene.prefab_X.field..."), which comes first; a prefab with values under its path is its own, else one per class.
		static void Fill(MonoBehaviour mb, string path, List<MonoBehaviour> stack)
		{
			if (stack.Count > 12) return;
			stack.Add(mb);
			List<Action> places = new List<Action>();
			Type rt = mb.GetType();
			for (Type t = rt; t != typeof(MonoBehaviour) && !IsStub(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (!Serialized(f)) continue;
					object v;
					string key, at = path + "." + f.Name;
					bool has = TryValue(rt, at, f.Name, out v, out key);
					Type ft = f.FieldType;
					if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
					{
						if (has && (v == null || v is Array)) { f.SetValue(mb, v); continue; }
						if (!has && f.GetValue(mb) != null) continue;
						Type et = ft.GetElementType();
						Array a = Array.CreateInstance(et, has ? Convert.ToInt32(v) : 0);
						for (int i = 0; i < a.Length; i++)
						{
							string ek = key + "[" + i + "]";
							object e = Make(mb.transform, et, et, f.Name + "[" + i + "]", ek, at + "[" + i + "]", stack);
							a.SetValue(e, i);
							if (e != null) Apply(e, key + "[]");
							places.Add(() => Place(mb, e, ek, key));
						}
						f.SetValue(mb, a);
					}
					else if (typeof(Object).IsAssignableFrom(ft))
					{
						if (has && (v == null || v is Object)) { f.SetValue(mb, v); continue; }
						if (f.GetValue(mb) != null) continue;
						f.SetValue(mb, Make(mb.transform, ft, has ? (Type)v : ft, f.Name, key, at, stack));
						object o = f.GetValue(mb);
						places.Add(() => Place(mb, o, key, key));
					}
					else if (has) f.SetValue(mb, To(v, ft));
					else if (ft.IsArray && f.GetValue(mb) == null) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(mb) == null) f.SetValue(mb, Activator.CreateInstance(ft));
				}
			foreach (Action place in places) place();
			stack.RemoveAt(stack.Count - 1);
		}

		// Where a placeholder made under mb sits: "Class.field[i].parent" = "other[j]" (or "other"): under the object of mb's
		// field other; "Class.field.before" = true: before mb among its siblings, so that it wakes before mb.
		static void Place(MonoBehaviour mb, object o, string key, string field)
		{
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null, owner = mb.transform;
			object to;
			if (t == null || t.parent != owner) return;
			if (SceneValues.TryGetValue(key + ".parent", out to))
			{
				string[] at = ((string)to).Split('[', ']');
				object v = mb.GetType().GetField(at[0]).GetValue(mb);
				if (at.Length > 1) v = ((Array)v).GetValue(int.Parse(at[1]));
				t.SetParent(v is GameObject ? ((GameObject)v).transform : ((Component)v).transform, false);
			}
			else if (SceneValues.ContainsKey(field + ".before") && owner.parent != null)
			{
				t.SetParent(owner.parent, false);
				owner.parent.children.Remove(t);
				owner.parent.children.Insert(owner.parent.children.IndexOf(owner), t);
			}
		}

		static bool TryValue(Type rt, string path, string field, out object v, out string key)
		{
			key = path;
			if (SceneValues.TryGetValue(key, out v)) return true;
			for (Type t = rt; t != typeof(MonoBehaviour); t = t.BaseType)
			{
				key = t.Name + "." + field;
				if (SceneValues.TryGetValue(key, out v)) return true;
			}
			key = rt.Name + "." + field;
			return false;
		}

		static object To(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (t.IsEnum) return v is string ? Enum.Parse(t, (string)v) : Enum.ToObject(t, v);
			return Convert.ChangeType(v, t);
		}

		static object Make(Transform parent, Type fieldType, Type t, string field, string key, string path, List<MonoBehaviour> stack)
		{
			if (t.IsAbstract && IsStub(t)) t = t.Assembly.GetTypes().FirstOrDefault(x => x.IsSubclassOf(t) && !x.IsAbstract) ?? t;
			if (t.IsAbstract) return null;
			if (!typeof(Component).IsAssignableFrom(fieldType) && fieldType != typeof(GameObject))
			{
				Object asset = (Object)Activator.CreateInstance(t, true);
				asset.name = field;
				Apply(asset, key);
				return asset;
			}
			GameObject go;
			if (field.StartsWith("prefab_"))
			{
				Type x = t != fieldType ? t : FindBehaviour(field.Substring(7).Split('[')[0], stack[0].GetType().Assembly);
				string id = SceneValues.Keys.Any(k => k.StartsWith(path + ".")) ? path : x?.FullName;
				if (id == null) go = NewAsset(field);
				else if (!prefabs.TryGetValue(id, out go))
				{
					prefabs[id] = go = NewAsset(x?.Name ?? field);
					Component c = x == null ? go.transform : go.AddComponent(x);
					Apply(c, path);
					List<MonoBehaviour> own = new List<MonoBehaviour>();
					if (c is MonoBehaviour) Fill((MonoBehaviour)c, path, own);
					Children(go, key, path, own);
				}
				return Pick(go, fieldType);
			}
			if (typeof(MonoBehaviour).IsAssignableFrom(t))
				for (int i = stack.Count - 1; i >= 0; i--) if (t.IsInstanceOfType(stack[i])) return Pick(stack[i].go, fieldType);
			go = new GameObject(field);
			go.transform.SetParent(parent, false);
			Component comp = t == typeof(GameObject) || t == typeof(Transform) ? go.transform : go.AddComponent(t);
			if (fieldType != typeof(GameObject) && go.GetComponent(fieldType) == null) go.AddComponent(fieldType);
			Apply(comp, key);
			if (path != key) Apply(comp, path);
			if (comp is MonoBehaviour) Fill((MonoBehaviour)comp, path, stack);
			Children(go, key, path, stack);
			return Pick(go, fieldType);
		}

		static void Children(GameObject go, string key, string path, List<MonoBehaviour> stack)
		{
			object kids;
			if (SceneValues.TryGetValue(path + ".children", out kids) || SceneValues.TryGetValue(key + ".children", out kids))
				for (int i = 0; i < ((Type[])kids).Length; i++)
				{
					Type k = ((Type[])kids)[i];
					Make(go.transform, k, k, k.Name, key + ".children[" + i + "]", path + ".children[" + i + "]", stack);
				}
		}

		static object Pick(GameObject go, Type fieldType)
		{
			return fieldType == typeof(GameObject) ? go : (object)go.GetComponent(fieldType);
		}

		static GameObject NewAsset(string name)
		{
			GameObject go = new GameObject(name);
			roots.Remove(go);
			go.asset = true;
			return go;
		}

		static Type FindBehaviour(string name, Assembly first)
		{
			foreach (Assembly a in new[] { first }.Concat(AppDomain.CurrentDomain.GetAssemblies()))
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				Type t = types.FirstOrDefault(x => x.Name == name && x.IsSubclassOf(typeof(MonoBehaviour)) && !x.IsAbstract);
				if (t != null) return t;
			}
			return null;
		}

		static void Apply(object target, string key)
		{
			if (key == null) return;
			foreach (KeyValuePair<string, object> kv in SceneValues)
			{
				if (!kv.Key.StartsWith(key + ".") || kv.Key.IndexOf('.', key.Length + 1) >= 0) continue;
				string member = kv.Key.Substring(key.Length + 1);
				PropertyInfo p = target.GetType().GetProperty(member);
				FieldInfo f = null;
				for (Type t = target.GetType(); p == null && f == null && t != null; t = t.BaseType) f = t.GetField(member, Declared);
				if (f != null && Serialized(f) && !f.FieldType.IsArray && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(target, To(kv.Value, f.FieldType));
				else if ((p != null || target is Component && (p = typeof(Transform).GetProperty(member)) != null) && !typeof(Object).IsAssignableFrom(p.PropertyType))
					p.SetValue(p.DeclaringType == typeof(Transform) ? ((Component)target).transform : target, To(kv.Value, p.PropertyType));
			}
		}
	}
}
