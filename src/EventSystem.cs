using System;
using System.Collections.Generic;

/// <summary>
/// An event system. 
/// </p>
/// Call any of the methods now, then process the events
/// when you're able to.
/// </p>
/// Events are assumed to be wholly immutable after created, including
/// any pool objects contained. Mutating event delegate data will lead 
/// to pool corruption and undefined behaviors.
/// </summary>
public class EventSystem : Singleton<EventSystem>
{
	public delegate void EventDelegate <T>(T e) where T : IEvent;
	private Dictionary<Type, Delegate> delegates = new Dictionary<Type, Delegate> ();

	public void AddListener <T> (EventDelegate<T> del) where T : IEvent
	{
		//if there's already an entry, combine the delegates
		if (delegates.ContainsKey (typeof(T)))
		{
			Delegate prev = delegates [typeof(T)];
			delegates [typeof(T)] = Delegate.Combine (prev, del);
		}
		//no entry yet, create one
		else
		{
			// The first listener for a type is stored uncombined; later ones are chained in
			// subscription order.
			delegates [typeof(T)] = del;
		}
	}

	public void RemoveListener <T> (EventDelegate<T> del) where T : IEvent
	{
		//if we have at least one listener for this event
		if (delegates.ContainsKey (typeof(T)))
		{
			//remove the listener
			Delegate newDel = Delegate.Remove (delegates [typeof(T)], del);
		
			//if the combination is null, remove the last listener for this event
			if (newDel == null)
			{
				// Drop the key once the last listener is gone, so ContainsKey means at least one
				// listener.
				delegates.Remove (typeof(T));
			}
			//otherwise put the combination back in
			else
			{
				delegates [typeof(T)] = newDel;
			}
		}
	}

	/// <summary>
	/// Dispatch is keyed on the runtime type, so listeners for a base type or interface are not
	/// called. The event goes back to the pool even with no listeners, so callers must not keep or
	/// reuse it after sending.
	/// </summary>
	public void SendEvent (IEvent e)
	{
		//make sure our argument is valid
		if (e == null)
		{
			// Null events are logged and dropped, and nothing is returned to the pool.
			UnityEngine.Debug.Log ("Invalid event argument: null");
			return;
		}
	
	
		//if we've got listeners for this event
		if (delegates.ContainsKey (e.GetType ()))
		{
			//dynamically invoke the callback, cast to
			//correct type and pass the arguments
			delegates [e.GetType ()].DynamicInvoke (new object[]{e});
		}

		//return the event argument to the managed object pool
		ObjectPoolManager.ReturnObject (e);
	}
}
