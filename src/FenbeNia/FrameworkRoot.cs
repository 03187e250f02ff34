/*
 * Scene singleton whose Awake only runs the base duplicate check.
 */
using UnityEngine;
using GameData;

namespace FenbeNia
{
	public class FrameworkRoot : PrinoToSingletonGameObject<FrameworkRoot>
	{
		protected override void Awake()
		{
			base.Awake();
		}
		
		public virtual void Start()
		{			
		}
	}
}
