/*
 * Builds Unity meshes procedurally: solids of revolution swept from a height-radius table, a
 * randomly jittered solid surface, a pass that reshapes that surface to stay inside a container,
 * and a plane cut that clips a mesh and closes the cut. The builders give each triangle corner its
 * own vertex, so the triangle index lists mostly count straight up and RecalculateNormals yields
 * faceted shading. UpdateSolidMesh reads back the vertex layout that CreatSolidMesh writes (side
 * rows of no·6 vertices, then an optional bottom fan) to recover the row count, and it clamps
 * every vertex with LimitSolidMeshByHR. CreatCutMesh collects crossing points through
 * IsExistForCrossVertices, sorts them along the cut, and spans them to their mirror images across
 * z = 0.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public static partial class LabMesh
{
	/// <summary>
	/// Revolves the profile in HRStep around the y axis in degStep steps; row i holds a height in
	/// column 0 and a radius in column 1. Each band between two rows becomes one quad of two
	/// triangles per step, and the optional caps are triangle fans. Example: degStep 10 and
	/// heightCount 3 give 36·6·2 = 432 side vertices and 35·3 = 105 per cap.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Mesh CreatMesh(int heightCount,float degStep,float[,] HRStep,bool isAroud,bool isTop,bool isBottom)
	{
		float deg=degStep*Mathf.PI/180;
		// The first and last rows' heights normalise the v coordinate, so those two heights must
		// differ or the division below is by zero.
		float minH=HRStep[0,0];
		float maxH=HRStep[heightCount-1,0];
		int aroundCount=0;
		int topCount=0;
		int bottomCount=0;
		if(isAroud)
		{
			// Steps × 2 triangles × 3 corners per band; the count assumes 360/degStep is a whole
			// number, matching how many times the angle loop runs.
			aroundCount=(int)(360/degStep)*2*3*(heightCount-1);
		}
		if(isTop)
		{
			// One fan triangle per pass of the cap loop, which runs steps − 1 times.
			topCount=((int)(360/degStep)-1)*3;
		}
		if(isBottom)
		{
			bottomCount=((int)(360/degStep)-1)*3;
		}
		int count=aroundCount+topCount+bottomCount;
		Vector3[] newVertices=new Vector3[count];
		Vector2[] newUVs=new Vector2[count];
		// One index per vertex, since no vertex is shared between triangles.
		int[] newTriangles=new int[count];
		int index=0;
		//侧面
		if(isAroud)
		{
			// Rows i and i+1 bound one band: tmpH/tmpR give its lower edge, the Step values its
			// upper edge.
			for(int i=0;i<heightCount-1;i++)
			{
				float tmpH=HRStep[i,0];
				float tmpR=HRStep[i,1];
				float tmpHStep=HRStep[i+1,0];
				float tmpRStep=HRStep[i+1,1];
				// The half-step margin absorbs float drift in the accumulated angle, so the loop
				// runs 360/degStep times and not once more.
				for(float tmpDeg=0;tmpDeg<2*Mathf.PI-0.5f*deg;tmpDeg+=deg)
				{
					// Corners 0 and 1 lie on row i at the segment's start and end angle, corner 2
					// on row i+1 at the end angle; corners 3–5 repeat the upper start, upper end
					// and lower start for the second triangle.
					newVertices[index*6+0]=new Vector3(Mathf.Cos(tmpDeg)*tmpR,tmpH,Mathf.Sin(tmpDeg)*tmpR);
					newVertices[index*6+1]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+deg)*tmpR);
					newVertices[index*6+2]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpRStep,tmpHStep,Mathf.Sin(tmpDeg+deg)*tmpRStep);

					newVertices[index*6+3]=new Vector3(Mathf.Cos(tmpDeg)*tmpRStep,tmpHStep,Mathf.Sin(tmpDeg)*tmpRStep);
					newVertices[index*6+4]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpRStep,tmpHStep,Mathf.Sin(tmpDeg+deg)*tmpRStep);
					newVertices[index*6+5]=new Vector3(Mathf.Cos(tmpDeg)*tmpR,tmpH,Mathf.Sin(tmpDeg)*tmpR);

					// u is the fraction of a full turn, v the height fraction between the first
					// and last rows; with rows at heights 0 and 2, a corner at height 0.5 gets v =
					// 0.25.
					newUVs[index*6+0]=new Vector2(tmpDeg/(2*Mathf.PI),(tmpH-minH)/(maxH-minH));
					newUVs[index*6+1]=new Vector2((tmpDeg+deg)/(2*Mathf.PI),(tmpH-minH)/(maxH-minH));
					newUVs[index*6+2]=new Vector2((tmpDeg+deg)/(2*Mathf.PI),(tmpHStep-minH)/(maxH-minH));

					newUVs[index*6+3]=new Vector2(tmpDeg/(2*Mathf.PI),(tmpHStep-minH)/(maxH-minH));
					newUVs[index*6+4]=new Vector2((tmpDeg+deg)/(2*Mathf.PI),(tmpHStep-minH)/(maxH-minH));
					newUVs[index*6+5]=new Vector2(tmpDeg/(2*Mathf.PI),(tmpH-minH)/(maxH-minH));

					// The first triangle is listed 2,1,0 and the second 3,4,5; traced in (angle,
					// height) both run the same way round, so the quad faces one way.
					newTriangles[index*6+0]=index*6+2;
					newTriangles[index*6+1]=index*6+1;
					newTriangles[index*6+2]=index*6+0;

					newTriangles[index*6+3]=index*6+3;
					newTriangles[index*6+4]=index*6+4;
					newTriangles[index*6+5]=index*6+5;

					index++;
				}
			}
			// index counted quads; doubling makes it a triangle count, so the caps, written at
			// index·3, start right after the quads·6 side vertices.
			index*=2;
		}
		//底面
		if(isBottom)
		{
			// The bottom fan lies on row 0: every triangle starts at the rim point at angle 0 and
			// spans two consecutive rim points.
			float tmpH=HRStep[0,0];
			float tmpR=HRStep[0,1];
			// Runs while the angle is below a full turn less 1.5 steps, giving the steps − 1
			// triangles reserved in bottomCount.
			for(float tmpDeg=0;tmpDeg<2*Mathf.PI-1.5*deg;tmpDeg+=deg)
			{
				newVertices[index*3]=new Vector3(Mathf.Cos(0)*tmpR,tmpH,Mathf.Sin(0)*tmpR);
				newVertices[index*3+1]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+deg)*tmpR);
				newVertices[index*3+2]=new Vector3(Mathf.Cos(tmpDeg+2*deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+2*deg)*tmpR);

				// Listed 0,1,2 here and 0,2,1 in the top cap, so the two caps face opposite ways.
				newTriangles[index*3]=index*3;
				newTriangles[index*3+1]=index*3+1;
				newTriangles[index*3+2]=index*3+2;

				index++;
			}
		}
		//顶面
		if(isTop)
		{
			// The same fan on the last row with reversed winding; cap vertices keep the default UV
			// (0,0) in both caps.
			float tmpH=HRStep[heightCount-1,0];
			float tmpR=HRStep[heightCount-1,1];
			for(float tmpDeg=0;tmpDeg<2*Mathf.PI-1.5*deg;tmpDeg+=deg)
			{
				newVertices[index*3]=new Vector3(Mathf.Cos(0)*tmpR,tmpH,Mathf.Sin(0)*tmpR);
				newVertices[index*3+1]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+deg)*tmpR);
				newVertices[index*3+2]=new Vector3(Mathf.Cos(tmpDeg+2*deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+2*deg)*tmpR);

				newTriangles[index*3]=index*3;
				newTriangles[index*3+1]=index*3+2;
				newTriangles[index*3+2]=index*3+1;

				index++;
			}
		}

		// Vertices go in before triangles because Unity checks triangle indices against the
		// current vertex count when they are assigned.
		Mesh newMesh=new Mesh();
		newMesh.Clear ();
		newMesh.vertices = newVertices;
		newMesh.uv = newUVs;
		newMesh.triangles = newTriangles;
		// With no shared vertices, each triangle gets its own normal, so shading is flat.
		newMesh.RecalculateNormals ();
		newVertices = null;
		newTriangles = null;

		return newMesh;
	}


	/// <summary>
	/// The same sweep as CreatMesh without UVs, except that band rows 6 and 7 bulge outward over
	/// ten consecutive segments around angle π, by the offset tables scaled by initMeshScale, and
	/// the top cap follows them. Row 6 exists only when heightCount is at least 8, row 7 only when
	/// it is at least 9.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Mesh CreatMeshShaoBei(int heightCount,float degStep,float[,] HRStep,bool isAroud,bool isTop,bool isBottom,float initMeshScale)
	{
		float deg=degStep*Mathf.PI/180;
		int aroundCount=0;
		int topCount=0;
		int bottomCount=0;
		if(isAroud)
		{
			aroundCount=(int)(360/degStep)*2*3*(heightCount-1);
		}
		if(isTop)
		{
			topCount=((int)(360/degStep)-1)*3;
		}
		if(isBottom)
		{
			bottomCount=((int)(360/degStep)-1)*3;
		}
		int count=aroundCount+topCount+bottomCount;
		Vector3[] newVertices=new Vector3[count];
		int[] newTriangles=new int[count];

		//杯嘴
		float[] neckOffset2=new float[]{0.0005f,0.001f,0.0015f,0.002f,0.003f,0.002f,0.0015f,0.001f,0.0005f,0f};
		// The tables are shifted copies: mouthOffset0[k] equals mouthOffset1[k−1], mouthOffset1
		// equals neckOffset2, topOffset2 equals mouthOffset2 and topOffset1[k] equals
		// topOffset2[k−1]. Neighbouring segments and rows therefore give shared corners the same
		// offset, and the bulge starts and ends at zero.
		float[] mouthOffset0=new float[]{0f,0.0005f,0.001f,0.0015f,0.002f,0.003f,0.002f,0.0015f,0.001f,0.0005f};
		float[] mouthOffset1=new float[]{0.0005f,0.001f,0.0015f,0.002f,0.003f,0.002f,0.0015f,0.001f,0.0005f,0f};
		float[] mouthOffset2=new float[]{0.001f,0.003f,0.005f,0.007f,0.008f,0.007f,0.005f,0.003f,0.001f,0f};
		float[] topOffset1=new float[]{0f,0.001f,0.003f,0.005f,0.007f,0.008f,0.007f,0.005f,0.003f,0.001f};
		float[] topOffset2=new float[]{0.001f,0.003f,0.005f,0.007f,0.008f,0.007f,0.005f,0.003f,0.001f,0f};

		int index=0;
		//侧面
		if(isAroud)
		{
			for(int i=0;i<heightCount-1;i++)
			{
				float tmpH=HRStep[i,0];
				float tmpR=HRStep[i,1];
				float tmpHStep=HRStep[i+1,0];
				float tmpRStep=HRStep[i+1,1];
				for(float tmpDeg=0;tmpDeg<2*Mathf.PI-0.5f*deg;tmpDeg+=deg)
				{
					// k matches when tmpDeg is within half a step of π − (5−k)·deg, so k covers
					// the segments starting at π − 5 steps through π + 4 steps. With degStep 10, k
					// = 0 is the segment at 130° and k = 9 the one at 220°.
					int spoutIndex=-1;
					if(i==6||i==7)
					{
						for(int k=0;k<10;k++)
						{
							if(tmpDeg>Mathf.PI-deg*(5.5-k)&&tmpDeg<Mathf.PI-deg*(4.5-k))
							{
								spoutIndex=k;
								break;
							}
						}
					}

					// Outside the bulge, corners are built exactly as in CreatMesh.
					if(spoutIndex<0)
					{
						newVertices[index*6+0]=new Vector3(Mathf.Cos(tmpDeg)*tmpR,tmpH,Mathf.Sin(tmpDeg)*tmpR);
						newVertices[index*6+1]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+deg)*tmpR);
						newVertices[index*6+2]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpRStep,tmpHStep,Mathf.Sin(tmpDeg+deg)*tmpRStep);

						newVertices[index*6+3]=new Vector3(Mathf.Cos(tmpDeg)*tmpRStep,tmpHStep,Mathf.Sin(tmpDeg)*tmpRStep);
						newVertices[index*6+4]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpRStep,tmpHStep,Mathf.Sin(tmpDeg+deg)*tmpRStep);
						newVertices[index*6+5]=new Vector3(Mathf.Cos(tmpDeg)*tmpR,tmpH,Mathf.Sin(tmpDeg)*tmpR);
					}
					else
					{
						// Row 6 moves only its upper end corner; row 7 moves both lower corners
						// and its upper end corner.
						float tmpR0=tmpR;
						float tmpR1=tmpR;
						float tmpR2=tmpRStep;
						if(i==6)
						{
							tmpR2=tmpRStep+neckOffset2[spoutIndex]*initMeshScale;
						}
						else
						{
							tmpR0=tmpR+mouthOffset0[spoutIndex]*initMeshScale;
							tmpR1=tmpR+mouthOffset1[spoutIndex]*initMeshScale;
							tmpR2=tmpRStep+mouthOffset2[spoutIndex]*initMeshScale;
						}
						newVertices[index*6+0]=new Vector3(Mathf.Cos(tmpDeg)*tmpR0,tmpH,Mathf.Sin(tmpDeg)*tmpR0);
						newVertices[index*6+1]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR1,tmpH,Mathf.Sin(tmpDeg+deg)*tmpR1);
						newVertices[index*6+2]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR2,tmpHStep,Mathf.Sin(tmpDeg+deg)*tmpR2);

						// Corner 3 (upper start) copies corner 4 of the previous segment, its
						// upper end, so the offset given there carries over and the seam stays
						// closed. This needs a previous segment, which every bulge segment has
						// because the first starts at π − 5 steps.
						newVertices[index*6+3]=newVertices[index*6-2];
						newVertices[index*6+4]=newVertices[index*6+2];
						newVertices[index*6+5]=newVertices[index*6];
					}

					newTriangles[index*6+0]=index*6+2;
					newTriangles[index*6+1]=index*6+1;
					newTriangles[index*6+2]=index*6+0;

					newTriangles[index*6+3]=index*6+3;
					newTriangles[index*6+4]=index*6+4;
					newTriangles[index*6+5]=index*6+5;

					index++;
				}
			}
			index*=2;
		}
		//底面
		if(isBottom)
		{
			float tmpH=HRStep[0,0];
			float tmpR=HRStep[0,1];
			for(float tmpDeg=0;tmpDeg<2*Mathf.PI-1.5*deg;tmpDeg+=deg)
			{
				newVertices[index*3]=new Vector3(Mathf.Cos(0)*tmpR,tmpH,Mathf.Sin(0)*tmpR);
				newVertices[index*3+1]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+deg)*tmpR);
				newVertices[index*3+2]=new Vector3(Mathf.Cos(tmpDeg+2*deg)*tmpR,tmpH,Mathf.Sin(tmpDeg+2*deg)*tmpR);

				newTriangles[index*3]=index*3;
				newTriangles[index*3+1]=index*3+1;
				newTriangles[index*3+2]=index*3+2;

				index++;
			}
		}
		//顶面
		if(isTop)
		{
			float tmpH=HRStep[heightCount-1,0];
			float tmpR=HRStep[heightCount-1,1];
			for(float tmpDeg=0;tmpDeg<2*Mathf.PI-1.5*deg;tmpDeg+=deg)
			{
				// Fan triangles whose corners 1 and 2 border bulge segment k take that segment's
				// offsets: tmpDeg within half a step of π − (6−k)·deg puts corner 1 at π −
				// (5−k)·deg, that segment's start angle.
				float tmpR1=tmpR;
				float tmpR2=tmpR;
				for(int k=0;k<10;k++)
				{
					if(tmpDeg>Mathf.PI-deg*(6.5-k)&&tmpDeg<Mathf.PI-deg*(5.5-k))
					{
						tmpR1=tmpR+topOffset1[k]*initMeshScale;
						tmpR2=tmpR+topOffset2[k]*initMeshScale;
						break;
					}
				}
				newVertices[index*3]=new Vector3(Mathf.Cos(0)*tmpR,tmpH,Mathf.Sin(0)*tmpR);
				newVertices[index*3+1]=new Vector3(Mathf.Cos(tmpDeg+deg)*tmpR1,tmpH,Mathf.Sin(tmpDeg+deg)*tmpR1);
				newVertices[index*3+2]=new Vector3(Mathf.Cos(tmpDeg+2*deg)*tmpR2,tmpH,Mathf.Sin(tmpDeg+2*deg)*tmpR2);

				newTriangles[index*3]=index*3;
				newTriangles[index*3+1]=index*3+2;
				newTriangles[index*3+2]=index*3+1;

				index++;
			}
		}

		Mesh newMesh=new Mesh();
		newMesh.Clear ();
		newMesh.vertices = newVertices;
		newMesh.triangles = newTriangles;
		newMesh.RecalculateNormals ();
		newVertices = null;
		newTriangles = null;

		return newMesh;	
	}

	/// <summary>
	/// Fills the passed mesh with a jittered solid of revolution. Its profile is y = t − a·sqrt(1 +
	/// w²·d) over radius w, running from radius m at height 0 to the axis at height fHeight/0.02,
	/// in mesh units of 0.02, with an optional flat bottom fan.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void CreatSolidMesh(ref Mesh mesh,int HRCount,float[,] HRStep,float fHeight,float degStep,float randomWide,int randomIndex,bool isAroud,bool isTop,bool isBottom,float b2)
	{
		float a = 1f;
		float b = 1f;
		float d = 1f / b2;
		float unit = 0.02f;
		float scale = 1f / unit;
		float height = fHeight * scale;
		float wide = randomWide * scale;
		float topY = -b;
		float bottomY = topY - height;
		// m is the base radius, chosen so the profile height is 0 at w = m. Since 1 + m²·d =
		// bottomY², t equals 1 + height and the apex at w = 0 sits at height. Example: fHeight
		// 0.1, b2 1: height 5, bottomY −6, m = sqrt(35) ≈ 5.92, t = 6.
		float m = Mathf.Sqrt((bottomY * bottomY / a - 1f) * b2);
		// Radial spacing between profile rows is 5% of the base radius, but never below half the
		// jitter width.
		float n = m * 0.05f;
		if(n < wide * 0.5f)
		{
			n = wide * 0.5f;
		}
		// The small epsilon keeps a quotient such as 35.99999 from truncating to 35.
		int no = (int)(360f / degStep + 0.00001f);
		float deg = degStep * Mathf.Deg2Rad;
		float t = Mathf.Sqrt((1f + m * m * d) * a);

		// The row count matches the loop below: rows at w = m, m−n, … down to about 0. With m ≈
		// 5.92 and n ≈ 0.296 that gives (int)20.5 + 1 = 21 rows. Columns hold height, radius,
		// profile length from the axis row, and circumference.
		float[,] profile = new float[(int)((m + 0.5 * n) / n) + 1, 4];
		int heightcount = 0;
		// The −0.5n bound still admits the row at w ≈ 0 despite float drift, so the surface closes
		// at the axis.
		for(float w = m; w > -0.5 * n; w -= n)
		{
			profile[heightcount, 1] = w;
			profile[heightcount, 0] = -Mathf.Sqrt(1f + w * w * d) * a + t;
			profile[heightcount, 3] = 6.2831855f * profile[heightcount, 1];
			heightcount++;
		}

		float length = 0f;
		// Walks outward from the axis row, summing segment lengths, so column 2 is the distance
		// along the profile from the apex; the last row stays 0.
		for(int i = heightcount - 2; i >= 0; i--)
		{
			length += Mathf.Sqrt((profile[i + 1, 1] - profile[i, 1]) * (profile[i + 1, 1] - profile[i, 1]) + (profile[i + 1, 0] - profile[i, 0]) * (profile[i + 1, 0] - profile[i, 0]));
			profile[i, 2] = length;
		}

		int aroundCount = 0;
		int bottomCount = 0;
		if(isAroud)
		{
			// 360.01 guards against the same truncation as no; each band gets no·6 vertices.
			aroundCount = (int)(360.01f / degStep) * 2 * 3 * (heightcount - 1);
		}
		if(isBottom)
		{
			bottomCount = ((int)(360f / degStep) - 1) * 3;
		}
		int count = aroundCount + bottomCount;
		Vector3[] newVertices = new Vector3[count];
		Vector2[] newUVs = new Vector2[count];
		int[] newTriangles = new int[count];
		int index = 0;
		//侧面
		if(isAroud)
		{
			// Sine and cosine of each segment's start and end angle are computed once and reused
			// for every row.
			float[] sinVal = new float[no];
			float[] cosVal = new float[no];
			float[] sinNextVal = new float[no];
			float[] cosNextVal = new float[no];
			for(int j = 0; j < no; j++)
			{
				sinVal[j] = Mathf.Sin(j * deg);
				cosVal[j] = Mathf.Cos(j * deg);
				sinNextVal[j] = Mathf.Sin(j * deg + deg);
				cosNextVal[j] = Mathf.Cos(j * deg + deg);
			}
			for(int i = 0; i < heightcount - 1; i++)
			{
				// Same corner order and winding as CreatMesh; row 0 is the outer rim at height 0
				// and the rows climb to the apex.
				float tmpH = profile[i, 0];
				float tmpHStep = profile[i + 1, 0];
				float tmpR = profile[i, 1];
				float tmpRStep = profile[i + 1, 1];
				for(int j = 0; j < no; j++)
				{
					newVertices[index * 6] = new Vector3(cosVal[j] * tmpR, tmpH, sinVal[j] * tmpR);
					newVertices[index * 6 + 1] = new Vector3(cosNextVal[j] * tmpR, tmpH, sinNextVal[j] * tmpR);
					newVertices[index * 6 + 2] = new Vector3(cosNextVal[j] * tmpRStep, tmpHStep, sinNextVal[j] * tmpRStep);
					newVertices[index * 6 + 3] = new Vector3(cosVal[j] * tmpRStep, tmpHStep, sinVal[j] * tmpRStep);
					newVertices[index * 6 + 4] = new Vector3(cosNextVal[j] * tmpRStep, tmpHStep, sinNextVal[j] * tmpRStep);
					newVertices[index * 6 + 5] = new Vector3(cosVal[j] * tmpR, tmpH, sinVal[j] * tmpR);

					newTriangles[index * 6] = index * 6 + 2;
					newTriangles[index * 6 + 1] = index * 6 + 1;
					newTriangles[index * 6 + 2] = index * 6;
					newTriangles[index * 6 + 3] = index * 6 + 3;
					newTriangles[index * 6 + 4] = index * 6 + 4;
					newTriangles[index * 6 + 5] = index * 6 + 5;

					index++;
				}
			}
			// index becomes the triangle count so the bottom fan's index·3 follows the side
			// vertices.
			index *= 2;
		}
		//底面
		if(isBottom)
		{
			// The bottom fan lies on row 0, the rim at height 0.
			float tmpH = profile[0, 0];
			float tmpR = profile[0, 1];
			for(float tmpDeg = 0; tmpDeg < 2 * Mathf.PI - 1.5 * deg; tmpDeg += deg)
			{
				newVertices[index * 3] = new Vector3(Mathf.Cos(0) * tmpR, tmpH, Mathf.Sin(0) * tmpR);
				newVertices[index * 3 + 1] = new Vector3(Mathf.Cos(tmpDeg + deg) * tmpR, tmpH, Mathf.Sin(tmpDeg + deg) * tmpR);
				newVertices[index * 3 + 2] = new Vector3(Mathf.Cos(tmpDeg + 2f * deg) * tmpR, tmpH, Mathf.Sin(tmpDeg + 2f * deg) * tmpR);

				newTriangles[index * 3] = index * 3;
				newTriangles[index * 3 + 1] = index * 3 + 1;
				newTriangles[index * 3 + 2] = index * 3 + 2;

				index++;
			}
		}

		// A second pass jitters the side vertices with offsets from Lab3D.randomValue. A corner
		// that also belongs to a neighbouring segment or to the row below is copied from it rather
		// than jittered again, so adjoining triangles keep meeting.
		for(int i = 0; i < heightcount - 1; i++)
		{
			int randomStep = 1;
			// When a segment is shorter than wide, only every randomStep-th segment gets new upper
			// corners. Example: circumference 1, wide 0.3, no 36: (int)(1/0.3) = 3, randomStep =
			// 36/3 = 12, so segments 0, 12 and 24. If the whole ring is shorter than wide,
			// randomStep = no and only segment 0 jitters.
			if(profile[i, 3] / no < wide)
			{
				randomStep = (int)(profile[i, 3] / wide);
				if(randomStep != 0)
				{
					randomStep = no / randomStep;
				}
				else
				{
					randomStep = no;
				}
			}
			// Each band row holds no segments of six vertices.
			int ringIndex = i * no * 6;
			for(int j = 0; j < no; j++)
			{
				int cIndex = ringIndex + j * 6;
				// The very first segment has no neighbour yet, so its four distinct corners are
				// all jittered; corners 4 and 5 copy 2 and 0 as in the build pass.
				if(cIndex == 0)
				{
					newVertices[cIndex] = RandomVertex(newVertices[cIndex], wide, ref randomIndex);
					newVertices[cIndex + 1] = RandomVertex(newVertices[cIndex + 1], wide, ref randomIndex);
					newVertices[cIndex + 2] = RandomVertex(newVertices[cIndex + 2], wide, ref randomIndex);
					newVertices[cIndex + 3] = RandomVertex(newVertices[cIndex + 3], wide, ref randomIndex);
					newVertices[cIndex + 4] = newVertices[cIndex + 2];
					newVertices[cIndex + 5] = newVertices[cIndex];
				}
				else if(cIndex - ringIndex == (no - 1) * 6)
				{
					// The last segment of a ring closes it without new draws: its start corners
					// come from the previous segment's lower and upper ends, its end corners from
					// the first segment's lower and upper starts.
					newVertices[cIndex] = newVertices[cIndex - 5];
					newVertices[cIndex + 1] = newVertices[ringIndex];
					newVertices[cIndex + 2] = newVertices[ringIndex + 3];
					newVertices[cIndex + 3] = newVertices[cIndex - 2];
					newVertices[cIndex + 4] = newVertices[cIndex + 2];
					newVertices[cIndex + 5] = newVertices[cIndex];
				}
				else
				{
					if(i != 0)
					{
						// Above row 0, the lower edge is the row below's upper edge: corners 3 and
						// 2 of the same segment one ring back, no·6 vertices earlier.
						newVertices[cIndex] = newVertices[cIndex - no * 6 + 3];
						newVertices[cIndex + 1] = newVertices[cIndex - no * 6 + 2];
					}
					else
					{
						// On row 0 the lower start is the previous segment's lower end, and the
						// lower end is jittered only in x and z, so it keeps the rim's height.
						newVertices[cIndex] = newVertices[cIndex - 5];
						newVertices[cIndex + 1] = new Vector3(newVertices[cIndex + 1].x + wide * (Lab3D.randomValue[randomIndex] - 0.5f), newVertices[cIndex + 1].y, newVertices[cIndex + 1].z + wide * (Lab3D.randomValue[randomIndex + 1] - 0.5f));
						randomIndex += 2;
					}
					// On a jitter step the upper end is new and the upper start joins the previous
					// segment's upper end (its corner 4). Segment 0 of a ring above row 0 has no
					// earlier segment in its ring, so it draws its own.
					if(j % randomStep == 0)
					{
						newVertices[cIndex + 2] = RandomVertex(newVertices[cIndex + 2], wide, ref randomIndex);
						if(j != 0)
						{
							newVertices[cIndex + 3] = newVertices[cIndex - 2];
						}
						else
						{
							newVertices[cIndex + 3] = RandomVertex(newVertices[cIndex + 3], wide, ref randomIndex);
						}
					}
					else
					{
						// Between jitter steps both upper corners repeat the previous segment's
						// corners 2 and 3 instead of drawing new values.
						newVertices[cIndex + 2] = newVertices[cIndex - 4];
						newVertices[cIndex + 3] = newVertices[cIndex - 3];
					}
					newVertices[cIndex + 4] = newVertices[cIndex + 2];
					newVertices[cIndex + 5] = newVertices[cIndex];
				}
				// Each segment draws at most twelve values, so with this wrap the reads stay below
				// index 2012 as long as randomIndex enters at 2000 or less.
				if(randomIndex > 2000)
				{
					randomIndex = 0;
				}
			}
		}

		// The caller's mesh is cleared and refilled in place; the UVs remain at their default of
		// zero.
		mesh.Clear();
		mesh.vertices = newVertices;
		mesh.uv = newUVs;
		mesh.triangles = newTriangles;
		mesh.RecalculateNormals();
		newVertices = null;
		newTriangles = null;
	}

	/// <summary>
	/// Shifts each coordinate by wide·(value − 0.5), reading three consecutive entries of
	/// Lab3D.randomValue from randomIndex, and advances randomIndex past them so the next call
	/// reads fresh values.
	/// </summary>
	static Vector3 RandomVertex(Vector3 vertex,float wide,ref int randomIndex)
	{
		Vector3 newVertex = new Vector3(vertex.x + wide * (Lab3D.randomValue[randomIndex] - 0.5f), vertex.y + wide * (Lab3D.randomValue[randomIndex + 1] - 0.5f), vertex.z + wide * (Lab3D.randomValue[randomIndex + 2] - 0.5f));
		randomIndex += 3;
		return newVertex;
	}

	/// <summary>
	/// Keeps one vertex of a solid heap (mesh units of 0.02, y up from the container's bottom,
	/// the heap's axis xPianYi off the container's) inside the container: at the vertex's height
	/// its distance from the container's axis may not pass the container's radius there, read
	/// from the height-radius table HRStep (heights from HRStep[0,0]). True when the vertex was
	/// inside, false when it had to be pulled in.
	/// </summary>
	static bool LimitSolidMeshByHR(ref Vector3 vertex,int HRCount,float[,] HRStep,float fInitHeight,float fHeight,float randomWide,float fixedWide,float n,float xPianYi,bool isQingDao,float b2,int iType)
	{
		// The container table is in world units, so the vertex's y is scaled by 0.02 and offset by
		// the table's first height.
		float unit = 0.02f;
		float h = HRStep[0,0] + vertex.y * unit;
		// Above the last row, the radius stays at the last row's value.
		float r = HRStep[HRCount - 1,1];
		for(int i = 0; i < HRCount - 1; i++)
		{
			// The first row whose height reaches h bounds the interval, and the radius is
			// interpolated between it and the row below. Heights below row 0 clamp t to 0, and a
			// zero-height step takes the lower radius. Example: rows (0, 0.04) and (0.1, 0.06) at
			// h = 0.05 give r = 0.05.
			if(h <= HRStep[i + 1,0])
			{
				float dh = HRStep[i + 1,0] - HRStep[i,0];
				float t = dh > 0f ? Mathf.Clamp01((h - HRStep[i,0]) / dh) : 0f;
				r = Mathf.Lerp(HRStep[i,1], HRStep[i + 1,1], t);
				break;
			}
		}
		// Horizontal distance from the container's axis, after shifting x by the heap's offset.
		float x = vertex.x * unit + xPianYi;
		float z = vertex.z * unit;
		float d = Mathf.Sqrt(x * x + z * z);
		if(d <= r)
			return true;
		// Pulls the vertex straight in toward the container's axis by scaling x and z by r/d, then
		// converts back to mesh units; y is unchanged. Example: r = 0.05, x = 0.06, z = 0.08 give
		// d = 0.1 and k = 0.5, so 0.03 and 0.04 before the offset is removed.
		float k = r / d;
		vertex.x = (x * k - xPianYi) / unit;
		vertex.z = z * k / unit;
		return false;
	}

	/// <summary>
	/// Rebuilds mesh from initMesh's vertices, expected in CreatSolidMesh's layout. It clamps every
	/// vertex into the container described by HRStep, assigns disc-shaped UVs, and returns the base
	/// radius in world units through bottomR.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UpdateSolidMesh(ref float bottomR,ref Mesh mesh,Mesh initMesh,int HRCount,float[,] HRStep,float fInitHeight,float fHeight,float degStep,float randomWide,float UVSize,float fixedWide,bool isAroud,bool isTop,bool isBottom,float xPianYi,bool isQingDao,float b2,int iType)
	{
		var vertices = initMesh.vertices;
		Vector2[] newUVs = initMesh.uv;
		int[] newTriangles = initMesh.triangles;
		int no = (int)(360 / degStep + 0.00001f);
		float deg = degStep * Mathf.Deg2Rad;
		// Side vertices come in whole blocks of no·6, and the bottom fan adds fewer than no·6, so
		// integer division gives the band count and +1 the row count. Example: no 36, 20 bands
		// plus a 105-vertex fan: 4425/216 = 20, giving 21 rows.
		var heightcount = initMesh.vertexCount / (no * 6) + 1;

		float a = 1f;
		float b = 1f;
		var k = 50f;
		float unit = 0.02f;
		// Same base radius as m in CreatSolidMesh, with k = 50 = 1/unit. Example: fHeight 0.1, b2
		// 1 give n ≈ 5.92 and bottomR ≈ 0.118.
		var n = Mathf.Sqrt(((fHeight * k + b) * (fHeight * k + b) / a - 1f) * b2);
		bottomR = n * unit;

		// Stays true only while every vertex clamped so far was already inside; once one is pulled
		// in, it stays false for the rest of the side.
		bool isLimited = true;
		UVSize *= Mathf.Sqrt(fInitHeight * 10f);
		// tmpV falls from (heightcount−1)/heightcount on row 0 to 0 on the apex row, so side UVs
		// form a disc centred on (0.5, 0.5) with the apex at its centre.
		float heightStep = 1f / heightcount;

		float[] sinVal = new float[no];
		float[] cosVal = new float[no];
		float[] sinNextVal = new float[no];
		float[] cosNextVal = new float[no];
		// The half-angle tables map a full turn onto half a circle in UV space.
		float[] sinHalfVal = new float[no];
		float[] cosHalfVal = new float[no];
		float[] sinHalfNextVal = new float[no];
		float[] cosHalfNextVal = new float[no];
		for(int j = 0; j < no; j++)
		{
			sinVal[j] = Mathf.Sin(j * deg);
			cosVal[j] = Mathf.Cos(j * deg);
			sinNextVal[j] = Mathf.Sin(j * deg + deg);
			cosNextVal[j] = Mathf.Cos(j * deg + deg);
			sinHalfVal[j] = Mathf.Sin(j * deg * 0.5f);
			cosHalfVal[j] = Mathf.Cos(j * deg * 0.5f);
			sinHalfNextVal[j] = Mathf.Sin(j * deg * 0.5f + deg * 0.5f);
			cosHalfNextVal[j] = Mathf.Cos(j * deg * 0.5f + deg * 0.5f);
		}

		//侧面
		for(int i = 0; i < heightcount - 1; i++)
		{
			float tmpV = (heightcount - i - 1) * heightStep;
			float tmpVStep = (heightcount - i - 2) * heightStep;
			for(int j = 0; j < no; j++)
			{
				var cIndex = i * no * 6 + j * 6;
				// &= on bool does not short-circuit, so every corner is still clamped after
				// isLimited turns false.
				isLimited &= LimitSolidMeshByHR(ref vertices[cIndex],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);
				isLimited &= LimitSolidMeshByHR(ref vertices[cIndex + 1],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);
				isLimited &= LimitSolidMeshByHR(ref vertices[cIndex + 2],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);
				isLimited &= LimitSolidMeshByHR(ref vertices[cIndex + 3],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);
				isLimited &= LimitSolidMeshByHR(ref vertices[cIndex + 4],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);
				isLimited &= LimitSolidMeshByHR(ref vertices[cIndex + 5],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);

				// Until anything has been clamped the half-angle UVs are used; from the segment
				// with the first clamp on, the full-angle UVs are used.
				if(isLimited)
				{
					newUVs[cIndex] = new Vector2(0.5f + UVSize * 0.5f * tmpV * cosHalfVal[j], 0.5f + UVSize * 0.5f * tmpV * sinHalfVal[j]);
					newUVs[cIndex + 1] = new Vector2(0.5f + UVSize * 0.5f * tmpV * cosHalfNextVal[j], 0.5f + UVSize * 0.5f * tmpV * sinHalfNextVal[j]);
					newUVs[cIndex + 2] = new Vector2(0.5f + UVSize * 0.5f * tmpVStep * cosHalfNextVal[j], 0.5f + UVSize * 0.5f * tmpVStep * sinHalfNextVal[j]);
					newUVs[cIndex + 3] = new Vector2(0.5f + UVSize * 0.5f * tmpVStep * cosHalfVal[j], 0.5f + UVSize * 0.5f * tmpVStep * sinHalfVal[j]);
				}
				else
				{
					newUVs[cIndex] = new Vector2(0.5f + UVSize * 0.5f * tmpV * cosVal[j], 0.5f + UVSize * 0.5f * tmpV * sinVal[j]);
					newUVs[cIndex + 1] = new Vector2(0.5f + UVSize * 0.5f * tmpV * cosNextVal[j], 0.5f + UVSize * 0.5f * tmpV * sinNextVal[j]);
					newUVs[cIndex + 2] = new Vector2(0.5f + UVSize * 0.5f * tmpVStep * cosNextVal[j], 0.5f + UVSize * 0.5f * tmpVStep * sinNextVal[j]);
					newUVs[cIndex + 3] = new Vector2(0.5f + UVSize * 0.5f * tmpVStep * cosVal[j], 0.5f + UVSize * 0.5f * tmpVStep * sinVal[j]);
				}
				// Corners 4 and 5 duplicate 2 and 0, as in the vertex layout.
				newUVs[cIndex + 4] = newUVs[cIndex + 2];
				newUVs[cIndex + 5] = newUVs[cIndex];
			}
		}

		//底面
		if(isBottom)
		{
			float tmpDeg = 0;
			// The bottom fan follows the side vertices and has no − 1 triangles of three corners.
			int bottomIndex = (heightcount - 1) * no * 6;
			for(int i = 0; i < no - 1; i++)
			{
				// Clamp results here do not affect isLimited or the cap UVs.
				LimitSolidMeshByHR(ref vertices[bottomIndex],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);
				LimitSolidMeshByHR(ref vertices[bottomIndex + 1],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);
				LimitSolidMeshByHR(ref vertices[bottomIndex + 2],HRCount,HRStep,fInitHeight,fHeight,randomWide,fixedWide,n,xPianYi,isQingDao,b2,iType);

				float tmpCos = Mathf.Cos(tmpDeg + deg);
				float tmpCosNext = Mathf.Cos(tmpDeg + 2f * deg);
				float tmpSin = Mathf.Sin(tmpDeg + deg);
				float tmpSinNext = Mathf.Sin(tmpDeg + 2f * deg);
				// Cap UVs lie on a circle of radius UVSize·0.43/sqrt(n) around (0.5, 0.5), each
				// corner at its fan angle, with the shared corner at angle 0.
				float uvR = 0.43f / Mathf.Sqrt(n);

				newUVs[bottomIndex] = new Vector2(0.5f + UVSize * uvR, 0.5f);
				newUVs[bottomIndex + 1] = new Vector2(0.5f + UVSize * uvR * tmpCos, 0.5f + UVSize * uvR * tmpSin);
				newUVs[bottomIndex + 2] = new Vector2(0.5f + UVSize * uvR * tmpCosNext, 0.5f + UVSize * uvR * tmpSinNext);

				bottomIndex += 3;
				tmpDeg += deg;
			}
		}

		// Triangles are reused unchanged from initMesh; only positions, UVs and normals change.
		mesh.Clear ();
		mesh.vertices = vertices;
		mesh.uv = newUVs;
		mesh.triangles = newTriangles;
		mesh.RecalculateNormals ();
		vertices = null;
		newTriangles = null;
	}

	/// <summary>
	/// Records a cut crossing in crossVertices, a Vector3[] passed as object. Crossings with
	/// negative z are not stored. One matching the last stored entry in x and y within 1e-6
	/// replaces it only if its z is larger; otherwise it is appended. Only the last entry is
	/// compared. Returns true when the point is skipped or is the first stored, otherwise false;
	/// CreatCutMesh ignores the result.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static bool IsExistForCrossVertices(object crossVertices,ref int crossCount,Vector3 tmpCross)
	{
		if(tmpCross.z < 0)
		{
			return true;
		}
		Vector3[] vertices = (Vector3[])crossVertices;
		if(crossCount == 0)
		{
			vertices[crossCount++] = tmpCross;
			return true;
		}
		Vector3 lastCross = vertices[crossCount - 1];
		if(Mathf.Abs(lastCross.x - tmpCross.x) < 0.000001f && Mathf.Abs(lastCross.y - tmpCross.y) < 0.000001f)
		{
			if(Mathf.Abs(lastCross.z - tmpCross.z) < 0.000001f)
			{
				return true;
			}
			if(tmpCross.z < lastCross.z)
			{
				return true;
			}
			if(tmpCross.z > lastCross.z)
			{
				vertices[crossCount - 1] = tmpCross;
				return false;
			}
		}
		vertices[crossCount++] = tmpCross;
		return false;
	}

	/// <summary>
	/// Cuts initMesh with a plane through cutPlanePosition that nearly contains the z direction and
	/// makes cutPlaneDeg with the x axis. It keeps the triangles on the side chosen by iDirect,
	/// clipping any that straddle the plane, adds a face across the cut, writes the result into
	/// mesh and returns it. initMesh's triangle list must hold one index per vertex, because its
	/// length is taken from vertexCount.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Mesh CreatCutMesh(int iDirect,float cutPlaneDeg,Vector3 cutPlanePosition,Mesh initMesh,Mesh mesh)
	{
		var cutPlaneRad = cutPlaneDeg / 180f * Mathf.PI;
		var k = Mathf.Tan(cutPlaneRad);
		var m = -1.0f;
		var n = 0.0000001f;
		// The side value s = k·x − y + n·z + o is zero on the line y = k·(x − px) + py. At 45°
		// through the origin, s = x − y, so (1, 0, 0) gives s = 1.
		var o = cutPlanePosition.y - k * cutPlanePosition.x;
		var p = new Vector3(k,m,n);

		// tan repeats every 180°, so an angle and the one 180° away give the same plane; flipping
		// iDirect for these angles makes them keep opposite sides.
		if((cutPlaneDeg >= 90 && cutPlaneDeg < 180) || (cutPlaneDeg > -180 && cutPlaneDeg <= -90))
		{
			iDirect = -iDirect;
		}

		var newVertCount = initMesh.vertexCount;
		var vertices = initMesh.vertices;
		var triangles = initMesh.triangles;
		var newVertices = new Vector3[newVertCount * 2];
		// Clipping can turn one triangle into two, and the cut face adds six vertices per pair of
		// crossings.
		var newTriangles = new int[newVertCount * 2];
		Vector3[] crossVertices = new Vector3[newVertCount];
		int crossCount = 0;
		int index = 0;
		for(int i = 0;i < newVertCount;i += 3)
		{
			Vector3 vertex0 = vertices[triangles[i]];
			Vector3 vertex1 = vertices[triangles[i + 1]];
			Vector3 vertex2 = vertices[triangles[i + 2]];

			float side0 = vertex0.x * k + vertex0.y * m + vertex0.z * n + o;
			float side1 = vertex1.x * k + vertex1.y * m + vertex1.z * n + o;
			float side2 = vertex2.x * k + vertex2.y * m + vertex2.z * n + o;

			// Triangles wholly on the dropped side are skipped.
			if(side0 * iDirect < 0 && side1 * iDirect < 0 && side2 * iDirect < 0)
			{
				continue;
			}

			// The triangle is copied first; corners on the dropped side are then replaced by
			// crossing points.
			newVertices[index] = vertex0;
			newVertices[index + 1] = vertex1;
			newVertices[index + 2] = vertex2;
			newTriangles[index] = index;
			newTriangles[index + 1] = index + 1;
			newTriangles[index + 2] = index + 2;

			if(!(side0 * iDirect > 0 && side1 * iDirect > 0 && side2 * iDirect > 0))
			{
				Vector3 crossPoint;
				// With only vertex0 out, the kept part becomes two triangles, (cross on 0‑2, v1,
				// v2) and (cross on 0‑1, v1, cross on 0‑2), in the original winding. The extra
				// index += 3 covers the second triangle.
				if(side0 * iDirect <= 0 && side1 * iDirect >= 0 && side2 * iDirect >= 0)
				{
					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex0,vertex2 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index] = crossPoint;

					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex0,vertex1 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 3] = crossPoint;
					newVertices[index + 4] = newVertices[index + 1];
					newVertices[index + 5] = newVertices[index];
					newTriangles[index + 3] = index + 3;
					newTriangles[index + 4] = index + 4;
					newTriangles[index + 5] = index + 5;
					index += 3;
				}
				else if(side0 * iDirect >= 0 && side1 * iDirect <= 0 && side2 * iDirect <= 0)
				{
					// With vertices 1 and 2 out, both move onto the plane along their edges to
					// vertex0, leaving one smaller triangle.
					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex0,vertex1 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 1] = crossPoint;

					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex0,vertex2 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 2] = crossPoint;
				}
				else if(side2 * iDirect <= 0 && side1 * iDirect >= 0 && side0 * iDirect >= 0)
				{
					// With vertex2 out, it becomes the crossing on edge 1‑2, and a second triangle
					// (v0, that crossing, the crossing on the line of edge 0‑2) covers the rest.
					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex1,vertex2 - vertex1,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 2] = crossPoint;

					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex2,vertex2 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 3] = newVertices[index];
					newVertices[index + 4] = newVertices[index + 2];
					newVertices[index + 5] = crossPoint;
					newTriangles[index + 3] = index + 3;
					newTriangles[index + 4] = index + 4;
					newTriangles[index + 5] = index + 5;
					index += 3;
				}
				else if(side2 * iDirect >= 0 && side1 * iDirect <= 0 && side0 * iDirect <= 0)
				{
					// With vertices 0 and 1 out, both move onto the plane along edges 0‑2 and 1‑2.
					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex2,vertex2 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index] = crossPoint;

					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex2,vertex2 - vertex1,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 1] = crossPoint;
				}
				else if(side1 * iDirect <= 0 && side0 * iDirect >= 0 && side2 * iDirect >= 0)
				{
					// With vertex1 out, it becomes the crossing on edge 0‑1, and a second triangle
					// (that crossing, the crossing on edge 1‑2, v2) fills the rest.
					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex1,vertex1 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 1] = crossPoint;

					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex1,vertex2 - vertex1,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 3] = newVertices[index + 1];
					newVertices[index + 4] = crossPoint;
					newVertices[index + 5] = newVertices[index + 2];
					newTriangles[index + 3] = index + 3;
					newTriangles[index + 4] = index + 4;
					newTriangles[index + 5] = index + 5;
					index += 3;
				}
				else if(side1 * iDirect >= 0 && side0 * iDirect <= 0 && side2 * iDirect <= 0)
				{
					// With vertices 0 and 2 out, both move onto the plane along edges 0‑1 and 1‑2.
					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex1,vertex1 - vertex0,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index] = crossPoint;

					crossPoint = Math3D.CrossPointOfLineAndPlane(vertex1,vertex2 - vertex1,cutPlanePosition,p);
					IsExistForCrossVertices(crossVertices,ref crossCount,crossPoint);
					newVertices[index + 2] = crossPoint;
				}
			}
			// Advances past the first triangle; the split cases have already added 3 for their
			// second.
			index += 3;
		}

		// Crossings are sorted along the cut so neighbours follow each other: by descending x for
		// shallow cuts (|angle| ≤ 45 or between 135 and 180), by descending y for 45 to 90 and
		// −135 to −90, and by ascending y otherwise. Each is a selection sort.
		if(Mathf.Abs(cutPlaneDeg) <= 45 || (Mathf.Abs(cutPlaneDeg) > 135 && Mathf.Abs(cutPlaneDeg) < 180))
		{
			for(int i = 0;i < crossCount - 1;i++)
			{
				float maxX = crossVertices[i].x;
				int maxIndex = i;
				for(int j = i + 1;j < crossCount;j++)
				{
					if(crossVertices[j].x > maxX)
					{
						maxX = crossVertices[j].x;
						maxIndex = j;
					}
				}
				if(maxIndex != i)
				{
					Vector3 tmpVertex = crossVertices[i];
					crossVertices[i] = crossVertices[maxIndex];
					crossVertices[maxIndex] = tmpVertex;
				}
			}
		}
		else if((cutPlaneDeg >= 0 && cutPlaneDeg < 90) || (cutPlaneDeg > -180 && cutPlaneDeg <= -90))
		{
			for(int i = 0;i < crossCount - 1;i++)
			{
				float maxY = crossVertices[i].y;
				int maxIndex = i;
				for(int j = i + 1;j < crossCount;j++)
				{
					if(crossVertices[j].y > maxY)
					{
						maxY = crossVertices[j].y;
						maxIndex = j;
					}
				}
				if(maxIndex != i)
				{
					Vector3 tmpVertex = crossVertices[i];
					crossVertices[i] = crossVertices[maxIndex];
					crossVertices[maxIndex] = tmpVertex;
				}
			}
		}
		else
		{
			for(int i = 0;i < crossCount - 1;i++)
			{
				float minY = crossVertices[i].y;
				int minIndex = i;
				for(int j = i + 1;j < crossCount;j++)
				{
					if(crossVertices[j].y < minY)
					{
						minY = crossVertices[j].y;
						minIndex = j;
					}
				}
				if(minIndex != i)
				{
					Vector3 tmpVertex = crossVertices[i];
					crossVertices[i] = crossVertices[minIndex];
					crossVertices[minIndex] = tmpVertex;
				}
			}
		}

		// Each pair of consecutive crossings and their mirrors across z = 0 form a quad of two
		// triangles, so the stored z ≥ 0 crossings span to the other side.
		for(int i = 0;i < crossCount - 1;i++)
		{
			newVertices[index] = crossVertices[i];
			newVertices[index + 1] = new Vector3(crossVertices[i + 1].x,crossVertices[i + 1].y,-crossVertices[i + 1].z);
			newVertices[index + 2] = new Vector3(crossVertices[i].x,crossVertices[i].y,-crossVertices[i].z);
			newVertices[index + 3] = crossVertices[i + 1];
			newVertices[index + 4] = new Vector3(crossVertices[i + 1].x,crossVertices[i + 1].y,-crossVertices[i + 1].z);
			newVertices[index + 5] = crossVertices[i];
			// The winding reverses with iDirect, so the face's orientation changes with the kept
			// side.
			if(iDirect == 1)
			{
				newTriangles[index] = index + 2;
				newTriangles[index + 1] = index + 1;
				newTriangles[index + 2] = index;
				newTriangles[index + 3] = index + 5;
				newTriangles[index + 4] = index + 4;
				newTriangles[index + 5] = index + 3;
			}
			else
			{
				newTriangles[index] = index;
				newTriangles[index + 1] = index + 1;
				newTriangles[index + 2] = index + 2;
				newTriangles[index + 3] = index + 3;
				newTriangles[index + 4] = index + 4;
				newTriangles[index + 5] = index + 5;
			}
			index += 6;
		}

		// Only the used prefix is copied, into exact-size arrays, because Unity takes a whole
		// array as the vertex list.
		Vector3[] meshVertices = new Vector3[index];
		int[] meshTriangles = new int[index];
		for(int i = 0;i < index;i++)
		{
			meshVertices[i] = newVertices[i];
			meshTriangles[i] = newTriangles[i];
		}

		// The passed mesh is cleared and reused; vertices are set before triangles so the indices
		// are valid when assigned.
		mesh.Clear();
		mesh.vertices = meshVertices;
		mesh.triangles = meshTriangles;
		mesh.RecalculateNormals();
		newVertices = null;
		newTriangles = null;

		return mesh;
	}
}
