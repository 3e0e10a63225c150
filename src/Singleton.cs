using System;

public class Singleton<T> : ISingleton where T : class, new()
{
	static T s_instance;

	/// <summary>
	/// Returns the singleton instance of this object (guaranteed)
	/// </p>
	/// <b>NOTE</b>: Singleton and all subclasses will not be destroyed or reset when switching scenes (i.e. call Application.LoadLevel())
	/// </summary>
	public static T Instance
	{
		get
		{
			// Created on first access and never cleared, so the same instance lives for the whole
			// process.
			if(s_instance == null)
			{
				s_instance = Activator.CreateInstance<T>();
			}
			
			return s_instance;
		}
	}
}
