/*
 * Static helpers around the menu camera taken from App.cameraManager. They return that camera and
 * its UICamera and report its used size in fixed-screen units. They also convert positions between
 * full-screen and viewport-scaled coordinates by multiplying or dividing by the camera rect. Y
 * conversion also shifts by half the extra screen height whenever the camera manager reports black
 * bars.
 */
using UnityEngine;

public static class NGUICamera2DControl
{
public static Camera GetCamera()
{
    return App.cameraManager.menuCamera;
}
public static void SetCameraActive(bool active)
{
    GameObject cameraGo = GetCamera().gameObject;
    cameraGo.SetActive(active);
}
public static UICamera GetUICamera()
{
    return GetCamera().gameObject.GetComponent<UICamera>();

}

/// <summary>
/// Viewport width fraction times the fixed screen width; 0 when there is no camera.
/// </summary>
public static float GetUseWidth()
{
    return GetCamera() == null ? 0: GetCamera().rect.width * ConstDef.GetFixedScreenWidth();
}
public static float GetUseHeight()
{
    return GetCamera() == null ? 0: GetCamera().rect.height * ConstDef.GetFixedScreenHeight();
}
public static Vector3 AdjustPosForScreenRatio(Vector3 pos, bool adjust)
{
    if (GetCamera() == null) return pos;

    pos.x = AdjustPosXForScreenRatio(pos.x, adjust);
    pos.y = AdjustPosYForScreenRatio(pos.y, adjust);

    return pos;
}

public static float AdjustPosXForScreenRatio(float x, bool adjust)
{
    return AdjustXForViewport(x, adjust);
}

public static float AdjustPosYForScreenRatio(float y, bool adjust)
{
    if (GetCamera() == null) return y;

    // Without bars, Y is returned unchanged, while X is always scaled by the rect width.
    if (App.cameraManager.GetBlackBeltHeight() > 0)
    {//　※ポートレートで使用する前提処理

        // The height gap is rescaled by the fixed-to-real and GUI-to-real Y ratios, then halved to
        // give the offset of one side.
        float blackHeight = GetDiffHeight() * TouchInputEventBase.ConvertRatio_FixedToRealScreen.y / TouchInputEventBase.ConvertRatio_GUIBaseToRealScreen.y;

        Debug.Assert(blackHeight >= 0);

        blackHeight /= 2;
        // adjust true scales and then subtracts; adjust false adds and then divides, so the two
        // branches undo each other in reverse order.
        if (adjust)
        {
            y = AdjustYForViewport(y, adjust); // Y座標の補正（ビューポート座標をYを中心基準から座標軸移動）
            y = y - blackHeight;
        }
        else
        {
            y = y + blackHeight;
            y = AdjustYForViewport(y, adjust);
        }
    }
    return y;
}

public static float GetDiffHeight()
{
    if (GetCamera() == null) return 0;
    //3.2:2 : 正規　16:9
    float ratio = GetCamera().rect.height;

    //ターゲット　960*640 とする　
    float fixHeight = ConstDef.GetFixedScreenHeight() * ratio;  // 640

    // Example: fixed height 640 and rect height 0.9 give 576, so a 700-pixel use rect leaves 124.
    float diffHeight = Utility.useScreenRect.height - fixHeight;
    return diffHeight;
}

private static float AdjustXForViewport(float x, bool adjust)
{
    if (GetCamera() == null) return x;
    float ratio = GetCamera().rect.width;

    // adjust true scales X into the viewport; false maps it back to full-screen units.
    if (adjust)
    {
        x *= ratio;
    }
    else
    {
        x /= ratio;
    }
    return x;
}

private static float AdjustYForViewport(float y, bool adjust)
{
    if (GetCamera() == null) return y;
    float ratio = GetCamera().rect.height;

    if (adjust)
    {
        y *= ratio;
    }
    else
    {
        y /= ratio;
    }
    return y;
}

}
