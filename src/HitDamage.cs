using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitDamage : MonoBehaviour
{
    public int indexHit;

    public float time;
    float maxTime;
    // Use this for initialization
    void Start()
    {
        indexHit = 0;


        maxTime = time;
    }

    // Update is called once per frame
    void Update()
    {
        // The combo window counts down each frame. Once it runs out, the combo resets and the text
        // is hidden.
        time -= Time.deltaTime;
        if (time < 0)
        {
            indexHit = 0;
            GetComponent<MeshRenderer>().enabled = false;
        }
    }

    public void ActiveHit()
    {
        // Each kill restarts the window at the Inspector value stored in Start.
        time = maxTime;
        GetComponent<tk2dTextMesh>().color = new Color(0.93f, 0.17f, 0.17f, 1.0f);
        indexHit++;
        GetComponent<MeshRenderer>().enabled = true;
        GetComponent<tk2dTextMesh>().text = indexHit + "hits!";

        StartCoroutine("tweenScaleHit");

        // Fades the text alpha from 1 to 0 over 4 seconds, unrelated to the combo timer; the fade of
        // an earlier kill is cancelled first.
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, 1.0f, 0.0f, 4.0f).setOnUpdate(UpdateColorHit);

        // The combo pays its hit count: a third straight hit adds 3 coins.
        GameManager.GetInstance().iCoin += indexHit;
    }

    void UpdateColorHit(float value)
    {
        GetComponent<tk2dTextMesh>().color = new Color(0.93f, 0.17f, 0.17f, value);
    }

    IEnumerator tweenScaleHit()
    {
        GetComponent<tk2dTextMesh>().scale = new Vector3(1.4f, 1.4f, 1.4f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<tk2dTextMesh>().scale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
