using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TextFadeIn : MonoBehaviour {

	// Use this for initialization
	void Start () {
      
	}
    /// <summary>
    /// Alpha is reset on every enable. The fade starts one second later, in 0.1 steps 0.05 seconds
    /// apart, about half a second total.
    /// </summary>
    void OnEnable()
    {
        Color c = GetComponent<Text>().color;
        c.a = 0f;
        GetComponent<Text>().color = c;
      Invoke("SS",1f);
    }

    IEnumerator Fade()
    {
        for (float i = 0; i <= 1; i += 0.1f)
        {
            Color c = GetComponent<Text>().color;
            c.a = i;
            GetComponent<Text>().color = c;
            yield return new WaitForSeconds(.05f);
        }
    }
    void SS()
    {
        StartCoroutine(Fade());
    }
	// Update is called once per frame
	void Update () {
        
	}
   
}
