/*
 * Runs a grinding interaction for two targets. Start freezes both animator sets, and trigger
 * events record which target is in contact. While the object is on the required layer, the mouse
 * state is 1 and the pointer moves, each frame plays the matching animators, adds reagent to that
 * target's container for the first 4 accumulated seconds and raises its shape object. When
 * grinding stops, the animators of the last active target are frozen again.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_064_YanMo : MonoBehaviour
{
    public Animator[] ani;
    public GameObject gmeZiCaiShape;
    public GameObject gmeYanBo;
    private LabObjectChem labYanBo;

    public Animator[] ani_2;
    public GameObject gmeZiCaiShape_2;
    public GameObject gmeYanBo_2;
    private LabObjectChem labYanBo_2;

    /// <summary>
    /// 0 means no target is touched, 1 means the first target and 2 means the second; it is set by
    /// the trigger handlers.
    /// </summary>
    private float isYanMo = 0;

    /// <summary>
    /// Seconds of grinding accumulated per target; they are never reset, so each target receives
    /// reagent for 4 seconds in total.
    /// </summary>
    private float timeJiShi = 0;
    private float timeJiShi_2 = 0;

    private float oldMouseX;
    private float oldMouseY;
    /// <summary>
    /// Which target grinding ran on in the last active frame, so the idle branch knows which
    /// animators to freeze.
    /// </summary>
    private int yanMoForObj;

    void Start()
    {
        labYanBo = Lab3D.FindLabObjectByGameObject(gmeYanBo) as LabObjectChem;

        labYanBo_2 = Lab3D.FindLabObjectByGameObject(gmeYanBo_2) as LabObjectChem;

        oldMouseX = Input.mousePosition.x;
        oldMouseY = Input.mousePosition.y;

        // Loops over ani's length but also indexes ani_2, so ani_2 must have at least as many
        // elements as ani.
        for (int i = 0; i < ani.Length; i++)
        {
            if (ani[i] != null)
            {
                ani[i].speed = 0;
            }
            if (ani_2[i] != null)
            {
                ani_2[i].speed = 0;
            }
        }
    }

    void Update()
    {
        // While on that layer, the object's local rotation is held at zero every frame.
        if (gameObject.layer == LayerMask.NameToLayer("LAYER_PLACEHOLDER"))
        {
            transform.localEulerAngles = Vector3.zero;
        }

        bool canGrind = gameObject.layer == LayerMask.NameToLayer("LAYER_PLACEHOLDER") && Lab3D.mouseState == 1 && isYanMo != 0;

        // A move of more than 0.1 on either axis since last frame counts as grinding; the previous
        // position comes from Input.mousePosition and the current one from Lab3D.mouseX/mouseY.
        if (canGrind && (Mathf.Abs(oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs(oldMouseY - Lab3D.mouseY) > 0.1f))
        {
            if (isYanMo == 1)
            {
                if (ani[0] == null)
                {
                    return;
                }

                yanMoForObj = 1;

                timeJiShi += Time.deltaTime;
                if (timeJiShi < 4)
                {
                    // Each grinding frame under the 4 second mark adds fixed amounts, so the
                    // totals depend on the frame count, not on time.
                    labYanBo.chemContainer.AddYP("REAGENT_PLACEHOLDER", 0.0015f);
                    labYanBo.chemContainer.AddYP(StaticVar.GetTime_Yan_Liu_Wei, 0.00004f);
                }

                for (int d = 0; d < ani.Length; d++)
                {
                    ani[d].speed = 0.5f;
                }

                // Raises the shape by 0.02 units per second until its world y reaches 0.06; at
                // that rate, from y = 0 this takes 3 seconds.
                if (gmeZiCaiShape.transform.position.y < 0.06f)
                {
                    gmeZiCaiShape.transform.position = gmeZiCaiShape.transform.position + new Vector3(0, 0.02f * Time.deltaTime, 0);
                }
            }
            else
            {
                if (ani_2[0] == null)
                {
                    return;
                }

                yanMoForObj = 2;

                timeJiShi_2 += Time.deltaTime;
                if (timeJiShi_2 < 4)
                {
                    labYanBo_2.chemContainer.AddYP("REAGENT_PLACEHOLDER", 0.0015f);
                    labYanBo_2.chemContainer.AddYP(StaticVar.GetTime_Yuan_Zi_Liang, 0.00004f);
                }

                for (int h = 0; h < ani_2.Length; h++)
                {
                    ani_2[h].speed = 0.5f;
                }

                if (gmeZiCaiShape_2.transform.position.y < 0.06f)
                {
                    gmeZiCaiShape_2.transform.position = gmeZiCaiShape_2.transform.position + new Vector3(0, 0.02f * Time.deltaTime, 0);
                }
            }
        }
        else
        {
            // Only the target that was being ground is frozen; yanMoForObj is then cleared so
            // later idle frames do nothing.
            if (yanMoForObj == 1)
            {
                for (int a = 0; a < ani.Length; a++)
                {
                    if (ani[a] != null)
                    {
                        ani[a].speed = 0;
                    }
                }
            }
            else if (yanMoForObj == 2)
            {
                for (int j = 0; j < ani_2.Length; j++)
                {
                    if (ani_2[j] != null)
                    {
                        ani_2[j].speed = 0;
                    }
                }
            }

            yanMoForObj = 0;
        }

        oldMouseX = Input.mousePosition.x;
        oldMouseY = Input.mousePosition.y;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Contact counts only for a collider object named "Collider". Its parent decides the
        // target: gmeYanBo gives 1 and any other parent gives 2.
        if (other.gameObject.name == "Collider")
        {
            if (other.transform.parent.gameObject == gmeYanBo)
            {
                isYanMo = 1;
            }
            else
            {
                isYanMo = 2;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Collider")
        {
            // Leaving any "Collider" object clears contact, whichever target it belongs to.
            isYanMo = 0;
        }
    }
}
