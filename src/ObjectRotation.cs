using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		StartCoroutine(RotateThis());
    }
	
	private IEnumerator RotateThis()
	{
		while(true){
			
			LeanTween.rotateZ(this.gameObject, transform.eulerAngles.z - 90f, 0.2f);
			yield return new WaitForSecondsRealtime(0.2f);
	    }
	}
}
