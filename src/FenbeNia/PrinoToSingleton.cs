using System;
using UnityEngine;

namespace FenbeNia
{
	/// <summary>
	/// Generic Singleton class for non-Monobehaviour singletons.
	/// Should be inherited as your base class and not the MonoBehaviour itself.
	/// </summary>
	/// <typeparam name="T">Your Class to Singleton.</typeparam>
	[System.Serializable]
	public class PrinoToSingleton<T> where T : class, new()
	{
		/// <summary>
		/// The instance of T.
		/// </summary>
		private static T instance = new T();
		
		/// <summary>
		/// Gets the singleton instance of your class, and creates one if it did not exist before.
		/// </summary>
		public static T Instance
		{
			get
			{						
				return instance;
			}			
		}

		public static void SetInstance(T newInstance)
		{
			instance = newInstance;
		}

		public PrinoToSingleton()
		{
			Debug.Log(GetType() + "(Class) instance created.");
		}
	}
}
