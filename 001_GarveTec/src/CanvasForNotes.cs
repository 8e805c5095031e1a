/*
 * Every frame, sizes the note text's RectTransform to 285 wide and to its text's preferred height,
 * while Lock sets Lab3D.isMouseCtrlButton.
 */
using UnityEngine;

using UnityEngine.UI;



public class CanvasForNotes : MonoBehaviour

{

		public GameObject gmeContentNote;


		private void Start()

		{

		}



		private void Update()

		{

				this.gmeContentNote.GetComponent<RectTransform>().sizeDelta = new Vector2(285f, this.gmeContentNote.GetComponent<Text>().preferredHeight);

		}



		public void Lock()

		{

				Lab3D.isMouseCtrlButton = true;

		}

}
