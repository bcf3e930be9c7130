/*
 * Sets Application.targetFrameRate once in Awake from the inspector value, raising anything below
 * 30 to 30; for example, 24 becomes 30.
 */
using UnityEngine;

public class FrameRateSpecifier : MonoBehaviour
{
	#region Properties

	#region Public	

	#endregion

	#region Private

	[SerializeField]
	private int frameRate;

	#endregion

	#endregion

	#region Methods

	#region Unity 

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{

		if (frameRate < 30)
		{
			frameRate = 30;
		}
		Application.targetFrameRate = frameRate;
	}

	#endregion

	#endregion
}
