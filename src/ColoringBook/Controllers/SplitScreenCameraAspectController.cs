/*
 * Every frame sets the camera's aspect to half the screen width divided by screen height.
 */
using UnityEngine;

namespace ColoringBook.Controllers
{
	public class SplitScreenCameraAspectController : MonoBehaviour
	{
		Camera cam;
		
		void Start()
		{
			cam = GetComponent<Camera>();
		}
		
		void Update()
		{
			cam.aspect = Screen.width*0.5f / Screen.height;
		}
	}
}
