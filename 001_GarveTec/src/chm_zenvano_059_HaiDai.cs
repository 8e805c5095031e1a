/*
 * Burns this object inside whichever container holds its position. Once that container has had
 * ddcl and its wendu passes 300, the LQfire particles start. Each frame the object then shrinks
 * while ddcl is added to the container. After that the flame dies down and the object deactivates.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_059_HaiDai : MonoBehaviour {

    [HideInInspector]
    public bool isRunShi = false;


    ParticleSystem fire;
    bool changeColor = false;
    private void Awake()
    {
        fire = Lab3D.GetChildGameObjectByName(gameObject, "LQfire").GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
        LabObjectChem _obj = LabRongQi.WorldPositionInWitchRongQiByHRStep(null,transform.position, out float _centerBotton);
        if (_obj == null)
        {
            return;
        }

        if (_obj.chemContainer.GetYPIndex("ddcl") != -1)
        {
            // isRunShi latches and is never reset here, so a later loss of ddcl does not prevent
            // ignition.
            isRunShi = true;
        }

        if (_obj.chemContainer.wendu > 300f && isRunShi)
        {
            if (!fire.isPlaying)
            {
                fire.Play();
            }
        }

        // Once lit, burning continues whatever wendu does.
        if (!fire.isPlaying)
        {
            return;
        }

        _obj.gmeObj.layer= LayerMask.NameToLayer("ONlyRead");
        if (ShowLine.UseObj == _obj.gmeObj)
        {
            ShowLine.IsResUse = true;
        }

        Vector3 _vecLocalScale = gameObject.transform.localScale;

        if (_vecLocalScale.y > 0.01f)
        {
            //改颜色
            if (changeColor)
            {
                iTween.ColorTo(Lab3D.GetChildGameObjectByName(gameObject, "Model_LvQi"), Color.black, 5f);
                changeColor = false;
            }

            // At 0.1 per second, a y scale of 0.5 reaches 0.01 in about 4.9 s, adding about 0.0074
            // ddcl.
            gameObject.transform.localScale -= new Vector3(1f, 1f, 0f) * 0.1f * Time.deltaTime;
            _obj.chemContainer.AddYP("ddcl", +0.0015f * Time.deltaTime);
        }
        else
        {
            // startLifetime then falls 0.3 per second, so from 1 it reaches 0.01 in about 3.3 s.
            // After that the container menu is re-enabled, and deactivating the object stops this
            // Update.
            if (fire.startLifetime > 0.01f)
            {
                fire.startLifetime -= 0.3f * Time.deltaTime;
            }
            else
            {
                _obj.isMenuEnable = true;
                gameObject.SetActive(false);
            }
        }
        
    }
}
