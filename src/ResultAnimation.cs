/*
 * Stores the object tagged UIRoot when the component starts.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Play Animation Group")]
public class ResultAnimation : MonoBehaviour
{
		private GameObject uiRoot;
	
		void Start ()
		{
				uiRoot = GameObject.FindGameObjectWithTag ("UIRoot");
		}

		public void ShowAlert ()
		{
		}
}
