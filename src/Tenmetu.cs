/*
 * Makes a material blink by moving its alpha between 0 and 1 at rate units per second, so one fade
 * out and back takes 2 / rate seconds; rate 2 gives one second.
 */
using UnityEngine;
using System.Collections;

public class Tenmetu : MonoBehaviour
{

    [SerializeField]
    private float rate;

    [SerializeField]
    private Material material;

	// Use this for initialization
	void Start ()
    {
        if (this.material == null)
        {
            UnityEngine.Debug.LogWarning("not find material !!!");
            return;
        }
        this.StartCoroutine(TextTenmetu(this.material, this.rate));
	}


    IEnumerator TextTenmetu(Material material , float rate)
    {
        float alpha = 1.0f;
        bool down = true;
        while (true)
        {
            yield return null;
            if (down)
            {
                alpha -= Time.deltaTime * rate;
                if (alpha <= 0.0f)
                {
                    down = false;
                }
            }
            else
            {
                alpha += Time.deltaTime * rate;
                if (alpha >= 1.0f)
                {
                    down = true;
                }
            }

            // The color is always written as white, so any tint in _Color is replaced; alpha can
            // pass 0 or 1 by one frame's step before it turns.
            material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, alpha));
        }


    }
}
