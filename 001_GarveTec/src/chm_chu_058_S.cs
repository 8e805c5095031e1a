/// <summary>
/// Sets up and runs a scene where YP_NaCl is fed into a dissolving container. Start configures the
/// shared Lab3D camera and scene labels, then walks Lab3D.labObjs to bind gmeShaoBei, gmeLiangTong
/// and gmeNaCl to their LabObjectChem entries and give each its starting contents.
/// OnButtonAdd5gNaClDown arms an addition through isAdding and fAdded. Update then uses those two
/// fields to add YP_NaCl by grams to the gmeShaoBei container a slice per frame until 5 g have gone
/// in, shrinking gmeYan as it goes. CSXY reinitialises Lab3D and reloads the scene.
/// </summary>
public class chm_chu_058_S : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject gmeShaoBei;
    public UnityEngine.GameObject gmeLiangTong;
    public UnityEngine.GameObject gmeBoLiBang;
    public UnityEngine.GameObject gmeYaoChi;
    public UnityEngine.GameObject gmeYan;
    public UnityEngine.GameObject gmeNaCl;
    public LabObjectChem labObjShaoBei;
    public LabObjectChem labObjLiangTong;
    public LabObjectChem labobjNaCl;
    private bool isAdding;
    private float fAdded;
    public chm_chu_058_S() {
    }
    private void Start() {
        // All the ...1 camera settings are assigned before initCamrea is called with slot 1, so
        // they are in place when it runs.
        Lab3D.labScene.initCameraPosition1 = new UnityEngine.Vector3(0f, 0.35f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new UnityEngine.Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(UnityEngine.GameObject.Find("CAMERA").GetComponent<UnityEngine.Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_058_S";
        Lab3D.currentSceneTitleName = "常见的酸";
        Lab3D.currentSceneNotesName = "音基础实验_初中化学_慢慢添加食盐直到溶液饱和_playerPrefs.pdf";
        Lab3D.titleNamePY = "毫升";
        this.gmeYaoChi.SetActive(false);
        System.Collections.Generic.List<LabObject>.Enumerator enumerator = Lab3D.labObjs.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                LabObject current = enumerator.Current;
                // Objects are matched by reference against the inspector fields; an object that
                // matches none of them is left untouched.
                if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShaoBei)) {
                    this.labObjShaoBei = current as LabObjectChem;
                    // The amount passed to AddYP is 20 divided by ChemCommon.yp_shui.fenziliang,
                    // unlike the gram-based AddYP_By_g used in Update.
                    this.labObjShaoBei.chemContainer.AddYP("YP_SHUI", 20f / ChemCommon.yp_shui.fenziliang);
                    // Dissolving is switched on only for this container, which is the one Update
                    // feeds.
                    this.labObjShaoBei.chemContainer.isDissolving = true;
                    this.labObjShaoBei.chemContainer.rongJieSpeed = 0.008f;
                }
                if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeLiangTong)) {
                    this.labObjLiangTong = current as LabObjectChem;
                    this.labObjLiangTong.chemContainer.AddYP("YP_SHUI", 15f / ChemCommon.yp_shui.fenziliang);
                }
                if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeNaCl)) {
                    this.labobjNaCl = current as LabObjectChem;
                    this.labobjNaCl.chemContainer.AddYP("YP_NaCl", 1.5f);
                }
            }
        } finally {
            enumerator.Dispose();
        }
    }
    private void Update() {
        if (this.isAdding) {
            // The rate is 5 per second scaled by frame time: a deltaTime of 0.02 gives 0.1 g per
            // frame, so the full 5 g takes about one second.
            float fStep = 5f * UnityEngine.Time.deltaTime;
            // On the frame that would reach or pass 5, the step is cut to the remainder. For
            // example, fAdded 4.95 with a 0.1 step gives an fStep of 0.05 and ends the addition.
            if (this.fAdded + fStep >= 5f) {
                fStep = 5f - this.fAdded;
                this.isAdding = false;
            }
            this.labObjShaoBei.chemContainer.AddYP_By_g("YP_NaCl", fStep);
            // This adds the unclamped step rather than fStep, so on the last frame fAdded can
            // exceed 5; only the clamped fStep reaches the container.
            this.fAdded += 5f * UnityEngine.Time.deltaTime;
            if (this.isAdding) {
                // gmeYan shrinks linearly from 1 toward 0; fAdded 2.5 gives a scale of 0.5. On the
                // final frame it is not rescaled and keeps the previous frame's size.
                float scale = (5f - this.fAdded) / 5f;
                this.gmeYan.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
            } else {
                this.gmeYaoChi.SetActive(false);
            }
        }
    }
    /// <summary>
    /// fAdded is reset here, so pressing again mid-addition restarts the count and a further full 5
    /// g goes in on top of what was already added.
    /// </summary>
    public void OnButtonAdd5gNaClDown() {
        this.gmeYaoChi.SetActive(true);
        this.isAdding = true;
        Lab3D.isMouseCtrlButton = true;
        this.fAdded = 0f;
    }
    public void CSXY() {
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_chu_058_S");
    }
}
