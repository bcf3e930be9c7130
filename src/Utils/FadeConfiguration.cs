/*
 * Holds a fade GameObject in a ScriptableObjectManager asset and exposes it statically as
 * FadeObject through the shared Instance.
 */
using UnityEngine;

namespace Utils
{
	public class FadeConfiguration : ScriptableObjectManager<FadeConfiguration> 
	{
		#region Properties

		#region Public

		[SerializeField]
		private GameObject fadeObject;
		
		public static GameObject FadeObject
		{
			get
			{
				return Instance.fadeObject;
			}
		}

		#endregion

		#region Private

		#endregion

		#endregion
	}
}
