using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The game's message bus. Listen registers a script under a listener type; Send queues a message,
/// and LateUpdate delivers the queue in order, so a message is read only after the code that
/// created it has set its fields. Each listener's method named msg.functionName is called once; a
/// method returning IEnumerator runs as that listener's coroutine.
/// </summary>
public class Messenger : MonoBehaviour
{
	private static Messenger messenger;
	private Dictionary<String, List<MonoBehaviour>> dListeners = new Dictionary<String, List<MonoBehaviour>>();
	private Queue<Message> qMessages = new Queue<Message>();

	// The scene's messenger, made on first use.
	public static Messenger instance
	{
		get
		{
			if (!messenger)
				messenger = new GameObject("_Messenger").AddComponent<Messenger>();
			return messenger;
		}
	}

	public void Listen(String sType, MonoBehaviour listener)
	{
		if (!dListeners.ContainsKey(sType))
			dListeners[sType] = new List<MonoBehaviour>();
		dListeners[sType].Add(listener);
	}

	public void Send(Message msg)
	{
		qMessages.Enqueue(msg);
	}

	public void LateUpdate()
	{
		// Messages sent while delivering join the queue and go out in this same pass.
		while (qMessages.Count > 0)
			Deliver(qMessages.Dequeue());
	}

	private void Deliver(Message msg)
	{
		List<MonoBehaviour> listeners;
		if (!dListeners.TryGetValue(msg.listenerType, out listeners))
			return;
		// Destroyed listeners are dropped; one without the method is skipped.
		listeners.RemoveAll(listener => !listener);
		foreach (MonoBehaviour listener in listeners.ToArray())
		{
			MethodInfo method = listener.GetType().GetMethod(msg.functionName);
			if (!listener || method == null)
				continue;
			object result = method.Invoke(listener, method.GetParameters().Length == 0 ? null : new object[] { msg });
			if (result is IEnumerator)
				listener.StartCoroutine((IEnumerator) result);
		}
	}
}
