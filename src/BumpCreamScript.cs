/*
 * Component with empty constructor, Start and Update; does nothing.
 */
using UnityEngine;
	public class BumpCreamScript : MonoBehaviour
	{
		public BumpCreamScript()
		{
		}

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
