/*
 * Drives a sodium-lump lab object. Awake registers it with Lab3D and records the fire's starting
 * size, lifetime and light range, and Start and Update keep its transform, rigidbody and link data
 * in step each frame. While the lump sits under a "_kuang" parent and stays in the trigger of the
 * collider whose name starts with the listed prefix, OnTriggerStay runs a timed sequence that
 * reshapes the Cube child and then calls StartFire. StartFire launches StopRanShao, which enlarges
 * the flame and turns on colour change and Na2O2 spawning in Update, then has Update shrink the
 * flame before everything stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_012_Na : MonoBehaviour
{
    private LabObject labObj;
    public ParticleSystem smokePS;
    public ParticleSystem firePS;
    public GameObject fire;
    public float startFireTime;
    public float xiMieTime;
    private List<GameObject> Na2O2s=new List<GameObject>(); //存放NA2O2的List
    public GameObject Na2O2Prefab;
    /// <summary>
    /// fireSize, fireLife and fireRange hold the values read in Awake before anything changes them,
    /// and the shrink rates in Update are derived from them.
    /// </summary>
    private float fireSize;
    private float fireLife;
    private float fireRange;

    private Material materialBall;
    private bool canCreatNa2O2;
    private bool startFire = false; //判断是否已点燃

    private bool startXiMie=false;
    /// <summary>
    /// Stage index from 0 to 3 for OnTriggerStay, so each iTween call starts once rather than on
    /// every frame.
    /// </summary>
    private int change=0;

    private float timer;

    private GameObject cube;
     
    private bool isChangeColor = false; //是否已经开始变色
    private float changeColorTime = 0; //点燃后开始变色的时间
    private Material cubeMaterial;

    /// <summary>
    /// Counts time spent in the trigger while parented under "_kuang", and is never reset, so the
    /// sequence resumes where it left off.
    /// </summary>
    private float fireTimer;

    void Awake()
    {
        //LabObject初始化信息
        labObj = new LabObject();
        //先存储初始位置
        labObj.gmeObj = this.gameObject;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        //自动设定一些信息
        this.gameObject.name = "chenmi_zenvano" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.showName = "钠块" + (Lab3D.ObjNameNO - 1);


        fireSize = firePS.startSize;
        fireLife = firePS.startLifetime;
        
        fireRange = fire.GetComponent<Light>().range;


        //限制位置信息
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        //限制坐标信息
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Keeps the lump 0.08 inside the desktop bounds on x and 0.04 inside on z, while the +1000
        // on the maximum y leaves the height effectively open upward.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 1000, Lab3D.labScene.desktopMax.z - 0.04f);

        //限制速度信息
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0,0,0);

        //限制欧拉角
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        //标识是否为刚体
        labObj.isRigidbody = false;
        //进入主场景后是否掉落
        labObj.isUseGravity = false;
        //添加是否能投影
        labObj.isCastShadows = true;

        cube = Lab3D.GetChildGameObjectByName(this.gameObject, "Cube");
        //父物体名
        labObj.parentName = "";
        //设置标识
        labObj.settingDialogName = "";
        labObj.prefabName = "";


        labObj.isKinematic = false;
        //添加到列表中
        Lab3D.labObjs.Add(labObj);

    }

    // Use this for initialization
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;

        // Rotation is rebuilt from identity plus the stored Euler angles, so any rotation present
        // before Start is discarded.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update directly applies the link and limit corrections once before the first
        // rendered frame.
        Update();
    }

    void Update()
    {
        // Adds at most one Na2O2 child per frame, up to 100. The offset bounds scale with the
        // cosine and sine of a random integer angle.
        if (canCreatNa2O2 && Na2O2s.Count < 100)
        {
            GameObject Na2O2 = Instantiate(Na2O2Prefab, Vector3.zero, Quaternion.identity);
            Na2O2.name = "Na2O2";
            Na2O2.transform.parent = this.transform;
            int angle = Random.Range(0, 180);
            Na2O2.transform.localPosition = new Vector3(Random.Range(-0.008f * Mathf.Cos(angle), 0.008f * Mathf.Cos(angle)), 0.002f, Random.Range(-0.006f * Mathf.Sin(angle), 0.006f * Mathf.Sin(angle)));
            float scaleValue = Random.Range(0.5f, 1.3f);
            Na2O2.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

            Na2O2s.Add(Na2O2);
        }

        if (isChangeColor)
        {
            changeColorTime += Time.deltaTime;
            // The colour goes from white to the dark colour over 16 s, then to the pale colour
            // over the next 8 s. At 8 s, t = 0.5; after 24 s, Color.Lerp clamps t at 1, so the
            // pale colour stays.
            if (changeColorTime <= 16)
            {
                cubeMaterial.color = Color.Lerp(Color.white, new Color(84.0f / 255, 34.0f / 255, 60.0f / 255, 1), (changeColorTime) / 16);
            }
            else
            {
                cubeMaterial.color = Color.Lerp(new Color(84.0f / 255, 34.0f / 255, 60.0f / 255, 1), new Color(1, 245.0f / 255, 183.0f / 255, 1), (changeColorTime - 16f) / 8f);
            }
        }

        if (startXiMie)
        {
            // Lifetime drops by fireLife per xiMieTime seconds. For example, with fireLife 1 and
            // xiMieTime 10 it falls 0.1 per second, so from fireLife + 0.1 it takes 11 s to reach
            // zero.
            firePS.startLifetime -= fireLife / xiMieTime * Time.deltaTime;
            firePS.startSize -= fireSize / xiMieTime * Time.deltaTime;

            if (firePS.startSize <= 0.005f || firePS.startLifetime <= 0)
            {
                firePS.Stop();
            }

            // The light shrinks at two thirds of the rate that would take it from fireRange to
            // 0.01 in xiMieTime seconds.
            fire.GetComponent<Light>().range -= ((fireRange- 0.01f)/xiMieTime)/1.5f * Time.deltaTime;
        }

        // Switching the layer to Default at the end means this freeze and hint run once each time
        // the object enters the "JiaZai" layer during WaterMode.
        if (base.gameObject.layer == LayerMask.NameToLayer("JiaZai") && Lab3D.mouseState == Lab3D.States.WaterMode)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (base.gameObject.transform.parent == null)
            {
                WaringMessage._instance.ShowMessageTiShi("请按住水瓶移动对准放在实验台上的钠块");
            }

            base.gameObject.layer = LayerMask.NameToLayer("Default");
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Outside that mode, the rigidbody settings come back from labObj, and horizontal
            // velocity is zeroed while falling speed is kept.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        //根据linkto进行联动;
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Lab3D.UpdateLinkTos runs between property refreshes, so it sees this frame's position,
        // and the second refresh publishes the position after link snapping and FixPosition.
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
           // Publishes the current world position, which UpdateTransFormForLink on linked objects
           // reads as linkByProperty.position.
           linkToProperty.position = labObj.gmeObj.transform.position;

        }
    }

    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer("JiaZai") && Lab3D.mouseState == Lab3D.States.WaterMode)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "PositionAndRotateAndVelocity")
            {
                // Partial links snap the lump to the linked object's position plus the offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // Full links copy only the linked object's z, and only when the lump is on the
            // "JiaZai" layer or has exactly one link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("JiaZai") || labObj.linkedTos.Count == 1)
            {
                GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
            }
        }

    }
    void OnTriggerStay(Collider other)
    {
        if (!other.name.StartsWith("File_::qgbm_g0029_zzb0012::1"))
        {
            return;
        }

        // Outside a "_kuang" parent, the else branch repeats a hint every 2 s instead of advancing
        // the sequence.
        if (base.transform.parent != null && base.transform.parent.name.StartsWith("_kuang"))
        {
            fireTimer += Time.deltaTime;

            if (fireTimer >= startFireTime)
            {
                // From startFireTime on, the Cube first snaps to a small scale. One second later
                // its refraction index eases from 1 to 0.7 over 2 s while its colour tweens to
                // white, and at +3 s it flattens and sinks over 2 s.
                cube.GetComponent<DrawOctahedronSphere>().startChange = true;

                if (change == 0)
                {
                    iTween.ScaleTo(cube, new Vector3(0.0045f, 0.0045f, 0.0045f), 0.01f);
                    base.transform.localPosition = new Vector3(0, 0.0035f, 0);
                    change = 1;
                }

                if (fireTimer >= startFireTime + 1)
                {
                    // Mathf.Lerp clamps, so the index stays at 0.7 once fireTimer passes
                    // startFireTime + 3.
                    cube.GetComponent<MeshRenderer>().material.SetFloat("_RefractionIndex", Mathf.Lerp(1, 0.7f, (fireTimer - startFireTime - 1) / 2));

                    if (change == 1)
                    {
                        iTween.ColorTo(cube, new Color(1f, 1f, 1f, 1f), 2f);
                        change = 2;
                    }

                    if (fireTimer >= startFireTime + 3)
                    {
                        if (change == 2)
                        {
                            iTween.ScaleTo(cube, new Vector3(0.008f, 0.006f, 0.002f), 2f);
                            iTween.MoveTo(cube, cube.transform.position + new Vector3(0.0f, -0.004f, 0.0f), 2f);
                            change = 3;
                        }

                        // Past +6 s, StartFire runs once, guarded by startFire, but the completion
                        // message is requested on every frame of contact.
                        if (fireTimer >= startFireTime + 6)
                        {
                            if (!startFire)
                            {
                                StartFire();
                                startFire = true;
                            }
                            WaringMessage._instance.ShowMessageJinZenvano("钠块演示完毕，如果没有及时观察实验现象可以重复演示！");
                        }
                    }
                }
            }
        }
        else
        {
            timer += Time.deltaTime;
            if (timer > 2f)
            {
                WaringMessage._instance.ShowMessageJinZenvano("首先按顺序将钠块加入水中进行点火演示！");
                timer = 0;
            }
        }

    }
    /// <summary>
    /// Sets the timeline after ignition: 3 s of small flame, then a larger flame with colour change
    /// and Na2O2 spawning. Shrinking starts 10 s later, the Na2O2 colour change xiMieTime - 3 s
    /// after that, and everything stops 4 s later.
    /// </summary>
    IEnumerator StopRanShao()
    {
        yield return new WaitForSeconds(3f);

        // Starts the larger flame just above the Awake baselines, so Update's shrink reaches its
        // stop thresholds.
        firePS.startSize = fireSize + 0.01f;
        firePS.startLifetime = fireLife + 0.1f;
        fire.GetComponent<Light>().range = 0.06f;

        isChangeColor = true; //开始变色
        canCreatNa2O2 = true;

        // Caches the cube's material instance for the colour lerp in Update and clears its
        // refraction and thickness.
        cubeMaterial = cube.GetComponent<MeshRenderer>().material;
        cubeMaterial.SetFloat("_RefractionIndex", 0);
        cubeMaterial.SetFloat("_Thickness", 0);

        yield return new WaitForSeconds(10f);

        startXiMie = true;

        yield return new WaitForSeconds(xiMieTime - 3f);

        for(int i=0;i<Na2O2s.Count;i++)
        {
            Na2O2s[i].GetComponent<chm_zenvano_012_Na2O2>().canChangeColor = true;
        }

        yield return new WaitForSeconds(4f);

        smokePS.Stop();
        firePS.Stop();
        fire.SetActive(false);
    }

    void StartFire()
    {
        smokePS.Play();
        firePS.Play();

        // The first flame gets a random small size and lifetime for the 3 s before StopRanShao
        // enlarges it.
        firePS.startSize = Random.Range(0.005f, 0.02f);
        firePS.startLifetime = Random.Range(0.05f, 0.2f);
        fire.SetActive(true);
        fire.GetComponent<Light>().range = 0.03f;

        // The caller sets startFire to true right after this returns, and that value blocks
        // further calls from OnTriggerStay.
        startFire = false;

        StartCoroutine(StopRanShao());
    }
  

}
