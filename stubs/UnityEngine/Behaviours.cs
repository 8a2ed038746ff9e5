// Stand-in for Unity: Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public bool CompareTag(string tag) => go.CompareTag(tag);
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool awoken, on, started;

		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; Engine.Refresh(this); }
		}

		internal virtual void EngineEnable() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		/// <summary>
		/// A method name that is not found gives null here without a message, unlike Unity, which
		/// logs that the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value) =>
			StartCoroutine((IEnumerator)Engine.Call(this, Engine.FindMethod(GetType(), methodName, value != null), value));

		public void StopAllCoroutines() => Coroutines.StopAll(this);

		public void Invoke(string methodName, float time) =>
			Engine.Schedule(time, this, () => Engine.Send(this, methodName, false, null));
	}
}
