/*
 * Makes the attached light drift back and forth between its starting colour and replaceColor.
 */
using UnityEngine;

[AddComponentMenu("TinyWorlds3D/Light Decoration")]
public class LightDecoration : MonoBehaviour
{
    public float speed = 1f;
    public Color replaceColor;
    Color startColor, lerpColor, toColor;    
    float time;
    bool stadiaColor;

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        startColor = light.color;
        lerpColor = startColor;
        toColor = replaceColor;
    }
    
    void Update()
    {
        // Each leg lasts 4 / speed seconds, and each frame the colour closes deltaTime x speed of
        // the remaining gap. At speed 1, about 2 percent of the gap is still left when the target
        // flips; the first leg heads toward replaceColor.
        if (time < 4f)
        {
            time += Time.deltaTime * speed;
            lerpColor = Color.Lerp(lerpColor, toColor, Time.deltaTime * speed);
            light.color = lerpColor;
        }
        else
        {
            if (!stadiaColor)
                toColor = startColor;
            else
                toColor = replaceColor;
            time = 0f;
            stadiaColor = !stadiaColor;
        }
    }
}
