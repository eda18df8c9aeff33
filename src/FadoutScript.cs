/*
 * Fades a UI Image in each time this object is enabled, and can switch the object off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class FadoutScript : MonoBehaviour {
  
    public GameObject myTexture;
	void Start () {
      
	}
    void OnEnable()
    {
        // Alpha is zeroed at once so the image stays hidden during the 0.1 second wait before the
        // fade.
        Color c = myTexture.GetComponent<Image>().color;
        c.a = 0f;
        myTexture.GetComponent<Image>().color = c;
        Invoke("StartFade",0.1f);
    }

    IEnumerator Fade()
    {
        // Eleven steps from alpha 0 to 1, 0.05 seconds apart, take about half a second.
        for (int i = 0; i <= 10; i++)
        {
            Color c = myTexture.GetComponent<Image>().color;
            c.a = i / 10f;
             myTexture.GetComponent<Image>().color = c;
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
    public void DisableMee()
    {
        gameObject.SetActive(false);
    }
   
}
