/*
 * Singleton root component; Awake just runs the base singleton setup.
 */
using UnityEngine;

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
