/*
 * Per-frame liquid effects between lab containers. The first routine moves bubble particles
 * outward from their emitter inside another container and clamps them to that container's liquid
 * surface, bottom or wall. It works in the container's local space, where HRStep rows give a
 * height and a wall radius. The second routine drops a ray from a point above a container to find
 * the container below it. It compares the two pressures and then either moves liquid or gas with
 * SendYaoPin and sizes the stream object, pulls liquid back, or hides the stream.
 */
using UnityEngine;

public partial class LabRongQi : MonoBehaviour {

    /// <summary>
    /// Particle positions are converted to otherLabobj's local space, changed there, and converted
    /// back with TransformPoint. The emitter's own position is the centre they spread from.
    /// </summary>
    public static void QiPaoXiuZhengFreeObject(ParticleSystem ps, LabObjectChem otherLabobj) {
		Vector3 vPSMainPos = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		ParticleSystem.Particle[] localParticles = new ParticleSystem.Particle[ps.particleCount];
		// GetParticles reports how many slots it filled, and only that count is written back by
		// SetParticles.
		int aliveParticles = ps.GetParticles(localParticles);
		float qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

		for (int i = 0; i < aliveParticles; ++i) {
			Vector3 vXi = otherLabobj.gmeObj.transform.InverseTransformPoint(localParticles [i].position);
			float heightXi = vXi.y;
			float xXi = vXi.x;
			float zXi = vXi.z;
			float rL = 0;
			float heightShow = 0.0025f;

			//泡泡随时间向外扩散
			float dx = xXi - vPSMainPos.x;
			float dz = zXi - vPSMainPos.z;
			float rad = Mathf.Sqrt(dx * dx + dz * dz);
			float angle = Math3D.XYToRad(dx, dz);
			// The distance from the emitter grows by 0.01 local units per second at a fixed angle.
			// At 60 fps, a particle 0.02 from the centre moves to about 0.020167.
			rad += 0.01f * Time.deltaTime;
			xXi = vPSMainPos.x + rad * Mathf.Cos(angle);
			zXi = vPSMainPos.z + rad * Mathf.Sin(angle);
			bool isDone = false;

			//超出液面了
			if (xXi * Mathf.Sin(qingDaoRad) + heightXi * Mathf.Cos(qingDaoRad) > -heightShow + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad)) {
				// The particle is sent far away and given zero lifetime, so it is not shown again.
				localParticles[i].position = new Vector3(0, 1e+30f, 0);
				localParticles[i].remainingLifetime = 0;
				isDone = true;
			} else if (heightXi < otherLabobj.labRongQi.HRStep[0, 0] + heightShow) {
				//低于烧杯底部 放到底面上
				float radXi = Mathf.Sqrt(xXi * xXi + zXi * zXi);
				float w = Math3D.XYToRad(xXi, zXi);
				rL = otherLabobj.labRongQi.HRStep[0, 1] - heightShow;
				if (radXi > rL) {
					vXi = new Vector3(rL * Mathf.Cos(w), otherLabobj.labRongQi.HRStep[0, 0] + heightShow, rL * Mathf.Sin(w));
					localParticles[i].position = otherLabobj.gmeObj.transform.TransformPoint(vXi);
				} else {
					vXi = new Vector3(xXi, otherLabobj.labRongQi.HRStep[0, 0] + heightShow, zXi);
					localParticles[i].position = otherLabobj.gmeObj.transform.TransformPoint(vXi);
				}
				isDone = true;
				// Vertical velocity is cleared so a particle resting on the bottom stops moving
				// downward.
				localParticles [i].velocity = new Vector3 (localParticles [i].velocity.x, 0, localParticles [i].velocity.z);
			} else {
				float radXi = Mathf.Sqrt(xXi * xXi + zXi * zXi);
				float w = Math3D.XYToRad(xXi, zXi);
				// The loop looks for the two rows whose heights enclose the particle. A particle
				// above the last row matches no row and keeps its spread position.
				for (int iLvL = 0; iLvL < otherLabobj.labRongQi.HRCount - 1; iLvL++) { //层级
					if (heightXi >= otherLabobj.labRongQi.HRStep[iLvL, 0] && heightXi < otherLabobj.labRongQi.HRStep[iLvL + 1, 0]) {
						// The wall radius is interpolated between the two rows. Rows (0, 0.03) and
						// (0.1, 0.04) at height 0.05 give 0.035, less 0.0025, so 0.0325.
						rL = otherLabobj.labRongQi.HRStep[iLvL, 1] + (1 - (otherLabobj.labRongQi.HRStep[iLvL + 1, 0]-heightXi) / (otherLabobj.labRongQi.HRStep[iLvL + 1, 0] - otherLabobj.labRongQi.HRStep[iLvL, 0])) * (otherLabobj.labRongQi.HRStep[iLvL + 1, 1] - otherLabobj.labRongQi.HRStep[iLvL, 1]) - heightShow; //相似三角形 
						//超出烧杯壁 修正到壁上
						if (radXi > rL) {
							vXi = new Vector3(rL * Mathf.Cos(w), heightXi, rL * Mathf.Sin(w));
							localParticles[i].position = otherLabobj.gmeObj.transform.TransformPoint(vXi);
							isDone = true;
						}
						break;
					}
				}
			}

			// Only particles that no branch repositioned take the spread position.
			if (!isDone) {
				localParticles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(xXi, heightXi, zXi));
			}
		}

		ps.SetParticles(localParticles,aliveParticles);
	}



    //-1 阻挡  1 (大于0就可以不计算烧杯模型的流量)  0体积相对比较小 不影响 间接让液面形状发生变化
    public int DealLouDouShuChu(LabObjectChem labObj, float fixedHeight, int iType = 1) {
        // The stream object is created once and stays hidden. Every exit without a stream hides it
        // again. With iType 0 the method only reports 1 or -1 and moves nothing.
        if (labObj.gmeLiuShui == null)
		{
			labObj.gmeLiuShui = Instantiate(Resources.Load(Lab3D.resPathJK +"pLiquid"), new Vector3(0, 0, 0),  Quaternion.identity) as GameObject;
			labObj.gmeLiuShui.SetActive(false);
		}

		if (Lab3D.iPlayStation != 1) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		if (labObj.labRongQi.isQingDao) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

        Vector3 v = labObj.gmeObj.transform.position + new Vector3(0, fixedHeight, 0);

        Ray ray = new Ray(v, Vector3.down);

		RaycastHit hit;
        // The ray is 0.5 units long, points straight down and only hits the Rongqi337 layer.
        int layerId = 1 << LayerMask.NameToLayer("Rongqi337");

        if (!Physics.Raycast(ray,out hit,0.5f,layerId)) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		GameObject go = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
		//根物体
		if (go.name == labObj.name) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		//找到其他物体
		LabObjectChem otherLabobj = Lab3D.FindLabObjectByGameObject(go) as LabObjectChem;
		if (otherLabobj == null) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		if (otherLabobj.labRongQi.isQingDao) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		Vector3 eulerOther = go.transform.eulerAngles;
		// The receiver must have eulerAngles.z below 1 degree in absolute value.
		if (!(Mathf.Abs(eulerOther.z) < 1f)) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		Vector3 vBottom = go.transform.TransformPoint(0, otherLabobj.labRongQi.yBottomQD, 0);
		float yBottom = vBottom.y;
		if (!(v.y - yBottom < otherLabobj.labRongQi.maxHeightQD)) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		// hMe is how deep this container's liquid stands above the outlet, never less than zero.
		// When the outlet is under the receiver's liquid, that liquid's height above the outlet is
		// subtracted.
		float hMe = Mathf.Max(0f, labObj.labRongQi.liquidHeight + labObj.labRongQi.fRongQi_y + labObj.gmeObj.transform.position.y - v.y);
		float yLiquid = otherLabobj.labRongQi.liquidHeight + otherLabobj.labRongQi.fRongQi_y + otherLabobj.gmeObj.transform.position.y;
		float hOff = 0;
		bool isUnderLiquid = false;
		if (v.y > yLiquid) {
			hOff = hMe;
			isUnderLiquid = false;
		} else {
			//出口在液面以下
			hOff = hMe - (yLiquid - v.y);
			isUnderLiquid = true;
			if (hOff < 0) {
				hOff = 0;
			}
		}

		//容器内压
		float fPa = 0;
		if (labObj.chemContainer.isMiFeng) {
			// 9800 Pa per unit of height is added. For example, hOff 0.05 adds 490 Pa on top of
			// the sealed or ambient pressure.
			fPa = 9800f * hOff + labObj.chemContainer.fPa;
		} else {
			fPa = 9800f * hOff + Lab3D.standardAP;
		}

		float fPaOther = Lab3D.standardAP;
		if (otherLabobj.chemContainer.isMiFeng) {
			fPaOther = otherLabobj.chemContainer.fPa;
		}

		if (Lab3D.currentSceneName == "scene_placeholder") {
			fPa = 1e+10f;
		}

		//压力不够 喷不出去
		if (!(fPa >= fPaOther)) {
			if (iType == 0) {
				return -1;
			}

			//液体倒流回来
			if (isUnderLiquid && fPa + 100f < otherLabobj.chemContainer.fPa) {
				float vBack = Time.deltaTime * otherLabobj.labRongQi.speedXiShuQD;
				float vSpace = (labObj.chemContainer.fMaxV * 1E+06f - (labObj.chemContainer.liquidV + 0.1f)) / 4f;
				if (vBack > vSpace) {
					vBack = vSpace;
				}
				if (vBack < 0f) {
					vBack = 0f;
				}
				SendYaoPin("tank08", otherLabobj.chemContainer, labObj.chemContainer, vBack);
				labObj.gmeLiuShui.SetActive(false);
				return -1;
			}

			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		if (iType == 0) {
			return 1;
		}

		float vInject = Time.deltaTime * labObj.labRongQi.speedXiShuQD;

		//没有液体了 只有气体流出
		if (labObj.labRongQi.liquidV < 1E-05) {
			labObj.gmeLiuShui.SetActive(false);
			SendYaoPin("tank_placeholder", labObj.chemContainer, otherLabobj.chemContainer, vInject);
			otherLabobj.labRongQi.isNeedInitSolid = true;

			if (otherLabobj.chemContainer.fPa < labObj.chemContainer.fPa) {
				float volumeLiquidMax = labObj.chemContainer.fMaxV - (labObj.chemContainer.all_guti_tiji + labObj.chemContainer.all_yeti_tiji) * 1E-06f;
				// Gas volume is taken at the mean of the two pressures. fRate is the share of it
				// that does not fit into the free volume, turned into a volume at standard
				// conditions in the same 1E+06 scale.
				float vQiti = labObj.chemContainer.all_qiti_mol * Lab3D.standardR * labObj.chemContainer.wenduK / (labObj.chemContainer.fPa + otherLabobj.chemContainer.fPa) * 2f;
				float fRate = (vQiti - volumeLiquidMax) / vQiti;
				float molOut = labObj.chemContainer.all_qiti_mol * fRate;
				float vQitiOut = molOut * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;

				//漏斗-装置口
				if (otherLabobj.name.StartsWith("pAniMenM")) {
					vQitiOut *= otherLabobj.fSwitch2;
				}

				// floatDates[0] accumulates the total gas sent out.
				labObj.floatDates[0] += vQitiOut;
				SendYaoPin("tank08", labObj.chemContainer, otherLabobj.chemContainer, vQitiOut);
			}
			return 1;
		}

		float yQD = otherLabobj.labRongQi.cutPlanePosition.y;
		if (yQD < otherLabobj.labRongQi.HRStep[0, 0]) {
			yQD = otherLabobj.labRongQi.HRStep[0, 0];
		}

		float dx = v.x - otherLabobj.gmeObj.transform.position.x;
		float rL = 0;
		int iStart = 0;
		int iLvL = 0;
		// If the outlet's x offset lies beyond the wall radius at yQD, the landing height rises 1
		// mm. The search restarts from the same row until the point is inside or the rows run out.
		while (true) {
			for (iLvL = iStart; iLvL < otherLabobj.labRongQi.HRCount - 1; iLvL++) { //层级
				if (yQD >= otherLabobj.labRongQi.HRStep[iLvL, 0] && yQD <= otherLabobj.labRongQi.HRStep[iLvL + 1, 0]) {
					rL = otherLabobj.labRongQi.HRStep[iLvL, 1] + (1 - (otherLabobj.labRongQi.HRStep[iLvL + 1, 0] - yQD) / (otherLabobj.labRongQi.HRStep[iLvL + 1, 0] - otherLabobj.labRongQi.HRStep[iLvL, 0])) * (otherLabobj.labRongQi.HRStep[iLvL + 1, 1] - otherLabobj.labRongQi.HRStep[iLvL, 1]); //相似三角形 
					break;
				}
			}

			//出口在烧杯壁以外 抬高落点
			if (Mathf.Abs(dx) > rL && iLvL < otherLabobj.labRongQi.HRCount - 1) {
				iStart = iLvL;
				yQD += 0.001f;
			} else {
				break;
			}
		}

		Vector3 vLuoDian = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(otherLabobj.labRongQi.cutPlanePosition.x, yQD, otherLabobj.labRongQi.cutPlanePosition.z) + new Vector3(0, otherLabobj.labRongQi.yRongQi, 0));
		// The stream sits halfway between outlet and landing point, and its y scale is half the
		// drop.
		labObj.gmeLiuShui.transform.position = new Vector3(v.x, (v.y + vLuoDian.y) / 2f, v.z);

		// Width follows the flow speed: speedXiShuQD 4 gives 0.002. It is clamped to between 0.001
		// and 0.005.
		float fWidth = labObj.labRongQi.speedXiShuQD / 10f * 0.005f;
		if (fWidth < 0.001f) {
			fWidth = 0.001f;
		}
		if (fWidth > 0.005f) {
			fWidth = 0.005f;
		}
		labObj.gmeLiuShui.transform.localScale = new Vector3(fWidth, (v.y - vLuoDian.y) / 2f, fWidth);

        Color colorLiquid = labObj.labRongQi.liquidColor;
        labObj.gmeLiuShui.GetComponent<MeshRenderer> ().material.color = colorLiquid;

		if (!labObj.gmeLiuShui.activeSelf) {
			labObj.gmeLiuShui.SetActive(true);
		}

		// Each frame this moves deltaTime times speedXiShuQD into the receiver.
		SendYaoPin("tank08", labObj.chemContainer, otherLabobj.chemContainer, vInject);

        return 1;
	}
}
