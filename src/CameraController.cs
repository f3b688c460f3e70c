/*
 * Sets the first resolution override of the tk2dCamera on this object to FitHeight or FitWidth,
 * once in Awake, from the camera's pixel width and height.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

	public static CameraController instance;
	private tk2dCamera mainCamera;
	
	void Awake(){
		mainCamera = gameObject.GetComponent<tk2dCamera>();
		if(camera.pixelWidth/camera.pixelHeight >= 480f/720f){
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
		}else{
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
		}
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
