/*
 * Pointer callbacks for an on-screen button. Pressing sets the static iscanjump and releasing
 * clears it, so other scripts can read whether the button is held. The other callbacks only log.
 * MouseDownLong(true) records the press time, and Update reports a hold once more than two seconds
 * have passed, clearing m_down so the report comes once per press.
 */
using UnityEngine;
using Photon.Pun;

public class buttoncheck : MonoBehaviour
{
    public static bool iscanjump=false;
    private float _time;
    private bool m_down;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (m_down && Time.time - _time > 2)
        {
            m_down = false;
            Debug.Log("长按中");
        }
    }

    public void MouseEnter()
    {
        Debug.Log("鼠标进入");
    }

    public void MouseExit()
    {
        Debug.Log("鼠标滑出");
    }

    public void MouseDown()
    {
        iscanjump=true;
        
        Debug.Log("按下");
    }

    public void MouseUp()
    {
        iscanjump=false;
       
        Debug.Log("抬起");
    }

    public void MouseClick()
    {
        
        Debug.Log("点击");
    }

    /// <summary>
    /// 长按判断
    /// </summary>
    /// <param name="_isdown">鼠标抬起时传进来的值为false</param>
    private void MouseDownLong(bool _isdown)
    {
        m_down = _isdown;
        if (_isdown)
        {
            Debug.Log("开始长按");
            _time = Time.time;
        }
        else if (_time != 0)
        {
            _time = 0;
            Debug.Log("停止长按");
        }
    }
}
