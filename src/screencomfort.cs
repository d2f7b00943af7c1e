/*
 * Picks how the attached CanvasScaler matches the screen by comparing the screen's aspect ratio
 * with a 2960 by 1440 design.
 */
using UnityEngine;
using UnityEngine.UI;

public class screencomfort : MonoBehaviour
{
    void Start()
    {
        float designWidth = 2960;
        float designHeight = 1440;
        float screenHeight = 0;
        float ratioFactor = 0;
        //初始化宽、高赋值
        float screenWidth = Screen.width;
        screenHeight = Screen.height;

        float designRatio = designWidth / designHeight; //UI标准比例
        float screenRatio = screenWidth / screenHeight; //屏幕实际比例
        // Example: 1920x1080 gives 1.78, below the design's 2.06, so ratioFactor becomes about
        // 1.16 and the scaler matches width.
        if (screenRatio < designRatio)
        {
            ratioFactor = designRatio / screenRatio;
        }

        CanvasScaler cs = GetComponent<CanvasScaler>();

        if (ratioFactor == 0)
        {
            cs.matchWidthOrHeight = 1;
        }
        else
        {
            cs.matchWidthOrHeight = 0;
        }
    }
}
