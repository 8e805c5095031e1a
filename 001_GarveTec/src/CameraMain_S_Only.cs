/*
 * Handles pointer presses and drags for the camera's user interface: locking and sliding the
 * bottom manual-control panel, starting a drag-to-create from a tool panel button, toggling a test
 * object in the scene, dragging a control panel inside the canvas, and spawning 3D text. Most
 * press handlers set Lab3D.isMouseCtrlButton to true to record that the press landed on a control.
 * The create handler leaves its drag state in the class fields relativeX, relativeY and
 * isGloabCreating. OnPanelControlMove treats Lab3D.mouseX and Lab3D.mouseY as the previous pointer
 * position, so those must be current when it is called.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

    public partial class CameraMain_S : MonoBehaviour
    {
        /// <summary>
        /// Flips isPanelBottomLocked and swaps the texture on the ImagePBManualControlShow image to
        /// match the new state; the log line runs in both branches.
        /// </summary>
        public void OnPanelBottomLock()
        {
            GameObject obj;
            RawImage ri, ri0;
            // GameObject.Find returns null when no active object has this name, and the
            // GetComponent calls below would then throw.
            obj = GameObject.Find("ImagePBManualControlShow");
            if (isPanelBottomLocked == true)
            {

                isPanelBottomLocked = false;
                //解锁状态
                ri0 = obj.GetComponent<RawImage>();
                ri0.texture = Resources.Load("荧光状态") as Texture;
            }
            else
            {
                isPanelBottomLocked = true;
                ri = obj.GetComponent<RawImage>();
                ri.texture = Resources.Load("锁定状态") as Texture;
            }
            Debug.Log("已锁定");
        }

        public void OnPanelBottomMouseDown()
        {
            Lab3D.isMouseCtrlButton = true;

        }

        /// <summary>
        /// Ignored while any modal level is above zero. Scans the buttons of the current sub-panel,
        /// skipping those with Count 0 or type -1, and starts a creation drag for the first button
        /// whose screen rectangle contains the pointer.
        /// </summary>
        public void OnPanelQJXButtonsMouseDown()
        {
            if (Lab3D.iShowModalLevel > 0)
                return;

            Lab3D.isMouseCtrlButton = true;

            Vector3[] pp = new Vector3[4];

            foreach (var tem in Lab3D.labQJX.buttons)
            {
                if (tem.subPanelQJX == Lab3D.labQJX.currentSubPanelQJX)
                {
                    if (tem.Count == 0 || tem.type == -1)
                    {
                        continue;
                    }

                    GameObject toClone = GameObject.Find(tem.gmeObjBtnName);
                    RectTransform rect = toClone.GetComponent<RectTransform>();
                    // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in that
                    // order, so [0] gives the minimum and [2] the maximum. These bounds are
                    // compared with the pointer in screen pixels, which only match when world
                    // units equal pixels, as on an overlay canvas.
                    rect.GetWorldCorners(pp);
                    float left = pp[0].x;
                    float right = pp[2].x;
                    float top = pp[2].y;
                    float bottom = pp[0].y;

                    if (Input.mousePosition.x >= left && Input.mousePosition.x <= right)
                        if (Input.mousePosition.y >= bottom && Input.mousePosition.y <= top)
                        {
                                {
                                    // Players and player controllers are moved to the UI layer
                                    // while the new control is being dragged.
                                    foreach (var tem2 in Lab3D.Players)//把所有玩家跟踪目标的层设为UI
                                    {

                                        if (tem2 != null)
                                        {
                                            tem2.layer = LayerMask.NameToLayer("UI");
                                        }

                                    }

                                    foreach (var tem2 in Lab3D.PlayerControllers)
                                    {
                                    if (tem2 != null)
                                    {
                                        tem2.layer = LayerMask.NameToLayer("UI");
                                    }
                                    }
                                    // Clears the selection on every lab object, so none stays
                                    // selected during the creation drag.
                                    foreach (var tem2 in Lab3D.labObjs)//更改所有对象的选择状态
                                    {
                                        tem2.isPlayerControlSelected = false;
                                    }

                                    tem.isCreating = true;
                                    isGloabCreating = true;
                                    
                                    
                                    // SetParent keeps the world position by default, so the button
                                    // does not jump when it is reparented.
                                    toClone.transform.SetParent(gme_CanvasMain.transform);//设置父物体为Canvas_Main，这么做的话，拖出的控件会在工作界面显示，而不会被右边栏遮挡

                                    // For example, with the button at x=500 and the pointer at
                                    // x=480, relativeX is 20, so placing the button at pointer+20
                                    // keeps the original grab point.
                                    relativeX = toClone.transform.position.x - Input.mousePosition.x;//控件位置和鼠标位置的相对位置
                                    relativeY = toClone.transform.position.y - Input.mousePosition.y;
                                    // Stops at the first hit, so only one button is marked as
                                    // creating.
                                    break;
                                }
                            }
                        }     
            }
        }
        /// <summary>
        /// Swaps the anchored y positions of the two images, putting Hide at -100 and Show at 37;
        /// the Hide handler below reverses this, so only one of the pair sits at y=37.
        /// </summary>
        public void OnImagePBManualControlShowDown()
        {
            isPanelBottomShowed = true;
            GameObject go = GameObject.Find("ImagePBManualControlHide"), go1 = GameObject.Find("ImagePBManualControlShow");
            RectTransform rectImg;
            rectImg = go.GetComponent<Image>().rectTransform;
            rectImg.anchoredPosition = new Vector2(0, -100);
            rectImg = go1.GetComponent<Image>().rectTransform;
            rectImg.anchoredPosition = new Vector2(0, 37);
            Lab3D.isMouseCtrlButton = true;
            Debug.Log("尚未实现");
        }
        public void OnImagePBManualControlHideDown()
        {
            isPanelBottomShowed = false;
            GameObject go = GameObject.Find("ImagePBManualControlHide"), go1 = GameObject.Find("ImagePBManualControlShow");
            RectTransform rect;
            rect = go.GetComponent<Image>().rectTransform;
            rect.anchoredPosition = new Vector2(0, 37);
            rect = go1.GetComponent<Image>().rectTransform;
            rect.anchoredPosition = new Vector2(0, -100);
            Lab3D.isMouseCtrlButton = true;
        }
        /// <summary>
        /// Toggles the PBRotToken object. If it exists, its links are removed, it is destroyed and
        /// it is dropped from labObjs; otherwise its prefab is instantiated slightly below the
        /// origin. Both branches then refresh players and the link targets of each lab object.
        /// </summary>
        public void OnButtonTestClick()
        {
            LabObject tem = Lab3D.FindLabObjectByNameSW("PBRotToken");
            if (tem != null)
            {
                Lab3D.RemoveAllLinkeds();
                tem.gmeObj.tag = "LabObject";
                //接下来删除我们在场景中创建的物体
                Destroy(tem.gmeObj);
                // Destroy takes effect after the current update, so the GameObject still exists
                // while the refresh below runs; removing it from labObjs is what keeps it out of
                // that loop.
                Lab3D.labObjs.Remove(tem);

                Lab3D.UpdatePlayerAndPlayerControl();
                foreach (var tem2 in Lab3D.labObjs)
                {

                    Lab3D.UpdateLinkTos(tem2);


                }
            }
            else
            {
                Instantiate(Resources.Load("LabObjPrefabs/多功能抽气系统PBRotToken(专用)"), new Vector3(0, -0.0004f, 0), Quaternion.identity);
                Lab3D.UpdatePlayerAndPlayerControl();
                foreach (var tem2 in Lab3D.labObjs)
                {

                    Lab3D.UpdateLinkTos(tem2);


                }
            }
        }




        /// <summary>
        /// Returns early when no panel is pressed, or when the pressed panel's own modal level is
        /// below the current one, so a panel under a modal cannot be dragged.
        /// </summary>
        public void OnPanelControlMove()//拖动操作面板的函数，并把面板限制在画布范围内
        {
            float times, times2;//像素和距离比
            float width, height;
            Vector3 tem2;
            Vector2 pos1;
            RectTransform rectControlDown;
            float mouseDeltaX, mouseDeltaY;
            float multi = 0.0035f;//乘数
            _PanelShowModal_S PSM;

            if (Lab3D.gmePanelControlDown == null)
                return;//没有找到组件

            PSM = Lab3D.gmePanelControlDown.GetComponent<_PanelShowModal_S>();
            if (PSM != null && Lab3D.gmePanelControlDown.GetComponent<_PanelShowModal_S>().iShowModalLevel < Lab3D.iShowModalLevel)
                return;

            rectControlDown = Lab3D.gmePanelControlDown.GetComponent<RectTransform>();//点下的组件，那个移动按钮
            RectTransform rectControl = gmeCanvas.GetComponent<RectTransform>();//画布的RectTransform

            width = rectControlDown.rect.width * rectControlDown.localScale.x;
            height = rectControlDown.rect.height * rectControlDown.localScale.y;//组件矩阵的高和宽

            mouseDeltaX = Input.mousePosition.x - Lab3D.mouseX;
            mouseDeltaY = Input.mousePosition.y - Lab3D.mouseY;

            // When the pointer moved at most one pixel on both axes, no translation happens, but
            // the clamping below still runs.
            if (Mathf.Abs(mouseDeltaX) > 1 || Mathf.Abs(mouseDeltaY) > 1)
            {
                tem2 = new Vector3(mouseDeltaX, mouseDeltaY, 0);
                if (Is3D || IsVR)
                {
                    // In 3D or VR the pixel delta is scaled by the screen-to-canvas ratio and by
                    // multi. For example, with a screen 1920 wide and a canvas 960 wide, times is
                    // 2, and a 100 px move translates 100/(2/0.0035) = 0.175 units.
                    times = Screen.width / gmeCanvas.GetComponent<RectTransform>().rect.width;
                    times2 = Screen.height / gmeCanvas.GetComponent<RectTransform>().rect.height;
                    rectControlDown.Translate(new Vector3(mouseDeltaX / (times / multi), mouseDeltaY / (times2 / multi), 0));
                }
                else
                {
                    rectControlDown.Translate(tem2);
                }
            }

            // Keeps x between -canvasWidth + width/2 + 1 and -width/2 - 1. For example, with a
            // canvas 1000 wide and a panel 200 wide, x stays within [-899, -101].
            pos1 = rectControlDown.anchoredPosition;
            if (pos1.x > -width / 2 - 1)
            {
                rectControlDown.anchoredPosition = new Vector2(-width / 2 - 1, pos1.y);
            }
            else
            {
                pos1 = rectControlDown.anchoredPosition;
                if (pos1.x < -rectControl.rect.width + width / 2 + 1)
                {
                    rectControlDown.anchoredPosition = new Vector2(-rectControl.rect.width + width / 2 + 1, pos1.y);
                }
            }

            // y is clamped symmetrically about zero. For example, with a canvas 800 high and a
            // panel 200 high, y stays within [-300, 300].
            pos1 = rectControlDown.anchoredPosition;
            if (pos1.y > ((rectControl.rect.height - height) / 2))
            {
                rectControlDown.anchoredPosition = new Vector2(pos1.x, ((rectControl.rect.height - height) / 2));
            }
            else
            {
                pos1 = rectControlDown.anchoredPosition;
                if (pos1.y < ((-rectControl.rect.height + height) / 2))
                {
                    rectControlDown.anchoredPosition = new Vector2(pos1.x, ((-rectControl.rect.height + height) / 2));
                }
            }
        }

        /// <summary>
        /// Loads the prefab named by Lab3D.str3DText from the 3DTexts folder and spawns it at (0,
        /// 0.1, 0) with this object's rotation. The `as` cast yields null if the clone is not a
        /// GameObject, and Instantiate throws if the load finds nothing.
        /// </summary>
        public GameObject Instantiate3DText()
        {
            return Instantiate(Resources.Load("3DTexts/" + Lab3D.str3DText), new Vector3(0, 0.1f, 0), transform.rotation) as GameObject;
        }
}
