/*
 * Exposes a board number, set in the Unity inspector, as this scene component's read-only ID.
 */
namespace Alverix
{
	public class Gameboard : UnityEngine.MonoBehaviour 
	{
		#region Properties

		#region Public

		public int ID
		{
			get
			{
				return gameboardId;
			}
		}

		#endregion

		#region Private

		[UnityEngine.SerializeField]
		private int gameboardId;

		#endregion

		#endregion
	}
}
