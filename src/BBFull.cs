/*
 * Turns the object toward a camera, looked up by the name "MainCamera" when none is assigned, and
 * each frame rolls it around the facing axis by an angle that grows with _RotSpeed.
 */
using UnityEngine;

public class BBFull : MonoBehaviour 
{
	
	 public Camera _Camera;
	 public float _Rot =0;
	 public float _RotSpeed;
	private bool animPlayed;
		// Use this for initialization
	void Start ()
{
		if( null == _Camera)
		{
			Camera[] tmp = FindObjectsOfType(typeof(Camera)) as Camera[];
			for( int kk =0; kk< tmp.Length; ++kk)
			{
				// If several cameras carry this name, the last one found is kept.
				if( tmp[kk].name.Equals("MainCamera"))
				{
					_Camera = tmp[kk];
				}
			}
		}
		if( _Camera != null)
		{	
			Quaternion tmpRoation = Quaternion.Euler( 0 , _Rot , 0);
			transform.LookAt( _Camera.transform.position);
			transform.rotation = transform.rotation * tmpRoation; 
		}
	}
	

	// Update is called once per frame
	void Update () 
	{
		if( null != _Camera)
		{
			float updateTime = Time.deltaTime;
			_Rot += updateTime * _RotSpeed;
			Quaternion tmpRoation = Quaternion.Euler( 0 , 0 ,_Rot);
			transform.LookAt( _Camera.transform.position);
			transform.rotation = transform.rotation * tmpRoation ; 
		}
	}
}
