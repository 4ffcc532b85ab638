/*
 * Draws a regular polygon of colored edges with mask lines to its center. On each tap it rotates
 * by one side, tracking the side in front through currentIndex. Polygon.Instance gives other
 * scripts the component on the object named "Polygon". Restart redraws the shape from sides and
 * colors and then runs the tap guide, which freezes time until the player has tapped once on each
 * side. Turn advances rotation and currentIndex together, and Update eases the transform toward
 * that rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Polygon : MonoBehaviour
{
    public GameObject linePrefab;
    public GameObject maskLinePrefab;
    public Color maskColor;
    [HideInInspector]
    public Vector3[] verticePos;
    [Range(3, 50)]
    public int sides;
    public Color[] configColors;

    public EdgeCollider2D bounceEdge;

    public float rotation = 0;
    public float circleLength = 3.5f;

    public int currentIndex;

    public GameObject guidePanel;
    public GameObject guideLeft;
    public GameObject guideRight;

    public Color[] colors;
    private static Polygon _instance;
    /// <summary>
    /// Looked up lazily and cached; stays null while no object named Polygon exists.
    /// </summary>
    public static Polygon Instance {
        get {
            if (_instance == null) {
                GameObject go = GameObject.Find ("Polygon");
                if (go != null) {
                    _instance = go.GetComponent<Polygon> ();
                }

            }
            return _instance;
        }
    }

    private Disappear[] disppearCtrs;

    #region

    public int CurrentIndex ()
    {
        return currentIndex;
    }

    public Color CurrentColor ()
    {
        return colors [CurrentIndex ()];
    }

    public Color RandomColor ()
    {
        return colors [Random.Range (0, sides)];
    }

    public int RandomIndex ()
    {
        int index = currentIndex;
        while (index == currentIndex) {
            // The int overload of Random.Range excludes its upper bound, so range is 1 up to
            // min(5, sides) - 1 and the chosen side lies 1 to 4 steps away in either direction.
            int range = Random.Range (1, Mathf.Min (5, sides));
            // Adding sides keeps the left step from going negative, so it wraps: for current 1,
            // step 3 and 6 sides, the left branch gives 4.
            index = Random.value > 0.5f ? Mathf.Abs ((currentIndex + range) % sides) : Mathf.Abs ((currentIndex - range + sides) % sides);
        }
        return index;
    }

    public Color ColorByIndex (int index)
    {
        return colors [index];
    }

    #endregion

    #region work like a charm.

    public void DrawUpgradePolygon ()
    {
        DrawPolygon ();
    }

    private int initIndex = 0;

    public int InitIndex ()
    {
        return initIndex;
    }

    public void ResetParent ()
    {
        U3DUtils.RemoveAllChildObjects (gameObject);
        rotation = 0;
        preAngles = 0;

        // During the first guide step initIndex is the last side; otherwise both initIndex and
        // currentIndex go back to side 0.
        if (GuidStep () == 1) {
            initIndex = sides - 1;
        } else {
            initIndex = 0;
            currentIndex = 0;
        }

        transform.eulerAngles = new Vector3 (0, 0, 0);
        transform.rotation = Quaternion.Euler (0f, 0f, rotation);

    }

    private void DrawPolygon ()
    {
        ResetParent ();

        // The first sides slots hold the edge lines and the next sides slots hold the mask lines,
        // so Disappear reaches both.
        disppearCtrs = new Disappear[sides * 2];

        verticePos = GeneratePoints (sides);

        var rect = gameObject.GetComponent<RectTransform> ();

        for (int i = 0; i < sides; i++) {
            var color = colors [(i) % colors.Length];
            var mainLine = DrawLines.Draw (linePrefab, rect, verticePos [i + 0],
                                           verticePos [i + 1], 40, color);
            disppearCtrs [i] = mainLine.GetComponent<Disappear> ();
        }

        for (int i = 0; i < sides; i++) {
            var maskLine = DrawLines.Draw (maskLinePrefab, rect, verticePos [i + 0],
                                           Vector3.zero, 28, maskColor, 0.2f);
            disppearCtrs [sides + i] = maskLine.GetComponent<Disappear> ();
        }

        var edgePoints = new List<Vector2> ();
        // The bounce edge lies along the polygon's first edge, which GeneratePoints places flat at
        // the bottom; Screen.width / 10 is integer division.
        edgePoints.Add (new Vector2 (-Screen.width / 10, verticePos [0].y));
        edgePoints.Add (new Vector2 (Screen.width / 10, verticePos [1].y + 0.1f));
        bounceEdge.points = edgePoints.ToArray ();
    }

    private Vector3[] GeneratePoints (int sides)
    {
        var points = new Vector3[sides + 1];
        // Vertices sit on a circle of radius circleLength, offset half a step from straight down
        // so the first edge is horizontal: for 4 sides the angles are -135, -45, 45 and 135
        // degrees, and point 0 is about (-2.47, -2.47).
        float divided = 180f / sides;
        float lastAngle = divided * 2;
        for (int i = 0; i < sides; i++) {
            var angle = (-90) - divided + (lastAngle * i);
            float x = 0 + circleLength * Mathf.Cos (angle * Mathf.PI / 180);
            float y = 0 + circleLength * Mathf.Sin (angle * Mathf.PI / 180);
            points [i] = new Vector3 (x, y, 0);
        }
        // The closing point lets edge i always use points i and i + 1.
        points [sides] = points [0];
        return points;
    }

    void Start ()
    {
    }

    public int GuidStep ()
    {
        //默认第一步
        if (guidePanel && PlayerPrefs.GetInt ("isFirstClick") < 1) {
            return 1;
        }

        //第二步
        if (guidePanel && PlayerPrefs.GetInt ("isSecondClick") < 1) {
            return 2;
        }
        return 0;
    }


    float preAngles = 0;

    void Update ()
    {
        if (preAngles != rotation) {
            // Each frame covers a fraction of the remaining angle, so the turn eases out; the z
            // angle is negated, so a positive rotation turns clockwise.
            preAngles = Mathf.Lerp (preAngles, rotation, Time.deltaTime * 15);
            transform.eulerAngles = new Vector3 (0, 0, -preAngles);
        }
    }

    public void OnTap ()
    {
        if (GuidStep () == 1) {
            Time.timeScale = 1;
            PlayerPrefs.SetInt ("isFirstClick", 1);
            PlayerPrefs.Save ();
        } else if (GuidStep () == 2) {
            Time.timeScale = 1;
            PlayerPrefs.SetInt ("isSecondClick", 1);
            PlayerPrefs.Save ();
        }
        // A tap left of world x = 0 turns left, otherwise right.
        var worldpoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
        TurnDirection direction = worldpoint.x < 0 ? TurnDirection.Left : TurnDirection.Right;
        Instance.Turn (direction);
    }

    public void Turn (TurnDirection direction)
    {
        /**
         *      1   2   3  
         *    0           4
         *       9  8  7   
         * 
         * */
        float angle = 360f / sides;
        // Starting the smoothing from the previous target drops any unfinished animation; on 6
        // sides each turn is 60 degrees, and Left from index 0 wraps to 5.
        preAngles = rotation;
        if (direction == TurnDirection.Left) {
            rotation = rotation - angle;
            currentIndex = (currentIndex - 1) < 0 ? sides + (currentIndex - 1) : (currentIndex - 1) % sides;
        } else {
            rotation = angle + rotation;
            currentIndex = (currentIndex + 1) % sides;
        }
        StartCoroutine (DelayCheckGuide ());
    }

    IEnumerator DelayCheckGuide ()
    {
        // WaitForSeconds uses scaled time, which OnTap has set to 1, so the guide check runs a
        // second after the turn.
        yield return new WaitForSeconds (1f);
        GuideCheck ();
    }

    public void Restart ()
    {
        DrawPolygon ();
        GuideCheck ();
    }

    private void GuideCheck ()
    {
        if (GuidStep () > 0) {
            // A time scale of 0 freezes play while the guide is shown; OnTap restores it to 1.
            Time.timeScale = 0f;
            guidePanel.SetActive (true);
            if (GuidStep () == 1) {
                guideLeft.SetActive (true);
                guideRight.SetActive (false);
            } else {
                guideLeft.SetActive (false);
                guideRight.SetActive (true);
            }
        } else {
            Time.timeScale = 1;
            if (guidePanel) {
                guidePanel.SetActive (false);
            }
        }

    }

    public void Disappear ()
    {
        foreach (var disappear in disppearCtrs) {
            disappear.start = true;
        }
    }

    #endregion
}
