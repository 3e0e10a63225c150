using System;
using System.Collections.Generic;

public static class ObjectPoolManager
{
	static readonly Dictionary<Type, Stack<IEvent>> pools = new Dictionary<Type, Stack<IEvent>>();

	/// <summary>
	/// Hands out a returned object of the type again, or a new one when none is kept.
	/// </summary>
	public static T GetObject<T>() where T : IEvent, new()
	{
		Stack<IEvent> pool;
		if (pools.TryGetValue(typeof(T), out pool) && pool.Count > 0)
			return (T)pool.Pop();
		return new T();
	}

	public static void ReturnObject(IEvent e)
	{
		e.OnReturnedToPool();
		Stack<IEvent> pool;
		if (!pools.TryGetValue(e.GetType(), out pool))
			pools[e.GetType()] = pool = new Stack<IEvent>();
		pool.Push(e);
	}
}
