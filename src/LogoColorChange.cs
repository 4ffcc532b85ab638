/*
 * Cycles a Text and an optional Image through seven fixed colors, one step every 0.3 seconds,
 * starting at the color chosen by logoIndex.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LogoColorChange : MonoBehaviour
{
    //每个物体切换的颜色index 区间为7
    public int logoIndex = 0;
    private Color[] colors;
    private Text text;
    public Image image;
    private int changeIndex = 0;

    // Use this for initialization
    void Start ()
    {
        text = GetComponent<Text> ();
        colors = new Color[7];
        //red
        colors [0] = new Color (196 / 255f, 62 / 255f, 25 / 255f, 1);
        //blue
        colors [1] = new Color (50 / 255f, 78 / 255f, 92 / 255f, 1);
        //yellow
        colors [2] = new Color (1, 212 / 255f, 0, 1);
        //light blue
        colors [3] = new Color (114 / 255f, 200 / 255f, 251 / 255f, 1);
        //purple
        colors [4] = new Color (167 / 255f, 100 / 255f, 242 / 255f, 1);
        //green
        colors [5] = new Color (85 / 255f, 194 / 255f, 137 / 255f, 1);
        //orange
        colors [6] = new Color (227 / 255f, 146 / 255f, 90 / 255f, 1);
        StartCoroutine ("CoChangeColor");
    }

    // Update is called once per frame
    void Update ()
    {
    }

    IEnumerator CoChangeColor ()
    {
        while (true) {
            // logoIndex offsets each object in the cycle: with logoIndex 2 the colors run 2, 3, 4,
            // 5, 6, 0, 1 and onward, so objects with different indexes show different colors at
            // once.
            int index = logoIndex + changeIndex++;
            // Either target may be missing; each is updated only if present.
            if (text) {
                text.color = colors [index % colors.Length];
            }
            if (image) {
                image.color = colors [index % colors.Length];
            }
            yield return new WaitForSeconds (0.3f);
        }

    }
}
