using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace FenbeNia
{
	/// <summary>
	/// Generic Singleton class for scene based singletons. Attach the instance to the GameObject.
	/// Should be inherited as your base class and not the MonoBehaviour itself.
	/// </summary>
	/// <typeparam name="T">Your Class to Singleton.</typeparam>
	public class PrinoToSingletonGameObject<T> : MonoBehaviour where T : MonoBehaviour 
	{
		/// <summary>
		/// The Instance for your MonoBehaviour. Don't forget to attach the instance to the GameObject in the scene!
		/// </summary>
		private static T instance;
		
		/// <summary>
		/// The Instance for your MonoBehaviour. Don't forget to attach the instance to the GameObject in the scene!
		/// Looks the instance up in the scene if it is not known yet.
		/// </summary>
		public static T Instance
		{
			get
			{
				// Searches the scene only while no instance is cached.
				if (instance == null)
				{
					instance = FindObjectOfType(typeof(T)) as T;
					
					// When duplicates exist, the error is logged and the first instance found is
					// still returned.
					if (FindObjectsOfType(typeof(T)).Length > 1)
					{
						Debug.LogError("[Singleton] Something went really wrong  - there should never be more than 1 singleton! Reopening the scene might fix it.");
						return instance;
					}
					
					if (instance != null)
					{
						Debug.Log(Constants.fwLog + typeof(T) + "(Component) instance found.");
					}
					else
					{
						Debug.LogError(Constants.fwLog + typeof(T) + "(Component) instance not found.");
					}
				}
				
				return instance;
			}
		}
		

		protected virtual void Awake()
		{
			// Reading Instance first caches whichever copy the search finds; every other copy then
			// destroys its own GameObject.
			if(Instance != null && instance != this)
			{
				Debug.LogWarning(Constants.fwLog + this.name + " Destroyed by " + typeof(T));
				DestroyImmediate(this.gameObject);
			}
		}
	}

	/// <summary>
	/// Generic Singleton class for scene based singletons. It finds or creates an instance by itself as a new GameObject. It is not needed to attach it somewhere.
	/// Should be inherited as your base class and not the MonoBehaviour itself.
	/// </summary>
	/// <typeparam name="T">Your Class to Singleton.</typeparam>
	public class PrinoToSingletonNewGameObject<T> : PrinoToSingletonGameObject<T> where T : PrinoToSingletonGameObject<T>
	{
		/// <summary>
		/// The instance of your MonoBehaviour. Will be automatically created and needs to be inherited from .
		/// </summary>
		private static T instance;
		
		/// <summary>
		/// Gets the singleton instance of your class, and creates one if it did not exist before.
		/// </summary>
		public static new T Instance
		{
			get
			{
				if(instance == null)
				{
					instance = FindObjectOfType(typeof(T)) as T;
					
					if (instance != null)
					{
						Debug.Log(Constants.fwLog + instance.name + "(GameObject) instance found.");
					}
					else
					{
						// When the scene has none, a new GameObject holding the component is
						// created, so Instance never returns null.
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
						Debug.Log(Constants.fwLog + instance.name + "(GameObject) instance created & Added.");
						
					}
				}
				
				return instance;
			}	
		}
	}
}
