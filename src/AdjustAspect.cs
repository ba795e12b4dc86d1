/*
 * Sets a camera's viewport rect so the picture keeps a chosen width-to-height shape (9:16 by
 * default), centered, with bars on the sides or at top and bottom. The component recomputes the
 * rect when it is enabled and when its fields change in the Inspector, and since it runs in edit
 * mode this also happens outside play. Every overload that passes its null checks ends in
 * Adjust(Camera, float, float). That method compares the short-to-long side ratio of the wanted
 * shape with the screen's and shrinks the viewport along one axis.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AdjustAspect : MonoBehaviour {
    public const float Width = 9f;
    public const float Height = 16f;

    public Camera target;
    Vector2 oldScreenSize;

    /// <summary>
    /// Only the ratio of width to height matters: 9 and 16 give the same rect as 900 and 1600.
    /// </summary>
    public float width = Width;
    public float height = Height;

    void OnEnable()
    {
        Reset();
    }

    void OnValidate()
    {
        Reset();
    }

    void Update()
    {
    }

    /// <summary>
    /// Unity also calls a method named Reset when the component is added or reset in the Inspector.
    /// A missing target falls back to a Camera on this same object.
    /// </summary>
    public void Reset()
    {
        if (target == null)
        {
            target = gameObject.GetComponent<Camera>();
        }

        Adjust(target, width, height);
    }

    public static void Adjust(Camera camera, float width, float height)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }

        // x and y hold the wanted size and z its short side divided by its long side, so 9x16
        // gives z = 0.5625.
        Vector3 nlsize = Vector3.zero;
        if (width > height)
        {
            nlsize.Set(width, height, height / width);
        }
        else
        {
            nlsize.Set(width, height, width / height);
        }

        // Same layout for the screen, so the two z values compare shapes whatever the orientation.
        Vector3 sasize = Vector3.zero;
        if (Screen.width > Screen.height)
        {
            sasize.Set(Screen.width, Screen.height, (float) Screen.height / (float) Screen.width);
        }
        else
        {
            sasize.Set(Screen.width, Screen.height, (float) Screen.width / (float) Screen.height);
        }

        Vector2 target = Vector2.zero;
        // Example: wanted 9x16 on a 1080x2400 portrait screen gives z 0.5625 > 0.45, so height =
        // 1080/9*16/2400 = 0.8 and width stays 1.
        if (nlsize.z > sasize.z)
        {
            if (sasize.x > sasize.y)
            {
                target.Set(sasize.y / nlsize.y * nlsize.x / sasize.x, 1);
            }
            else
            {
                target.Set(1, sasize.x / nlsize.x * nlsize.y / sasize.y);
            }
        }
        else
        {
            if (nlsize.x > nlsize.y)
            {
                target.Set(1, sasize.x / nlsize.x * nlsize.y / sasize.y);
            }
            else if (nlsize.x < nlsize.y)
            {
                target.Set(sasize.y / nlsize.y * nlsize.x / sasize.x, 1);
            }
        }

        // Centers the reduced rect: a height of 0.8 starts at y = (1 - 0.8) * 0.5 = 0.1, leaving
        // 0.1 bars top and bottom.
        camera.rect = new Rect((1 - target.x) * 0.5f, (1 - target.y) * 0.5f, target.x, target.y);
    }

    public static void Adjust(Camera camera)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        Adjust(camera, Width, Height);
    }

    public static void Adjust(GameObject camera)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        // The component is looked up here only to reject objects without a Camera. The GameObject
        // overload below looks it up again.
        Camera comp = camera.GetComponent<Camera>();
        if (comp == null)
        {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }
        Adjust(camera, Width, Height);
    }


    public static void Adjust(GameObject camera, float width, float height)
    {
        if (camera == null)
        {
            Debug.Log("cameraが設定されていません。");
            return;
        }
        Camera comp = camera.GetComponent<Camera>();

        if (comp == null)
        {
            Debug.Log("gameObjectにCameraのComponentが付いていません。");
            return;
        }
        Adjust(comp, width, height);
    }
}
