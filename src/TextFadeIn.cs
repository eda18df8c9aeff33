/*
 * Fades this object's Text in each time it is enabled, starting one second after enabling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TextFadeIn : MonoBehaviour {

	// Use this for initialization
	void Start () {
      
	}
    void OnEnable()
    {
        Color c = GetComponent<Text>().color;
        c.a = 0f;
        GetComponent<Text>().color = c;
      Invoke("StartFade",1f);
    }

    IEnumerator Fade()
    {
        // Alpha rises in tenths over eleven steps 0.05 seconds apart, about half a second in all.
        for (int i = 0; i <= 10; i++)
        {
            Color c = GetComponent<Text>().color;
            c.a = i / 10f;
            GetComponent<Text>().color = c;
            yield return new WaitForSeconds(.05f);
        }
    }
    void StartFade()
    {
        StartCoroutine(Fade());
    }
	// Update is called once per frame
	void Update () {
        
	}
   
}
