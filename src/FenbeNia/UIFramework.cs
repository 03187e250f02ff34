/*
 * Scene singleton for a shared message popup with one or two buttons, a loading bar and a
 * scene-start fade. OpenPopup stores a callback and its argument, and ClosePopup runs them only
 * when the popup is closed through the OK path, which OnClick reaches by the clicked object's
 * name. In debug builds, OnGUI also draws buttons that add coins, cash, Exp or fever to the
 * running game.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

namespace FenbeNia
{
	public class UIFramework : PrinoToSingletonGameObject<UIFramework>
	{
		public GameObject popup, 
		popupSkin,
						  label,
						  litRotAni;
		public GameObject[] btn;
		
		/// <summary>
		/// These hold the latest OpenPopup's callback and argument; each new OpenPopup replaces
		/// them, and ClosePopup does not clear them.
		/// </summary>
		private Del okDel; 
		private object obj;

		public enum ButtonType { one, two }

		public UIProgressBar loading;
		public GameObject loadingSprite;
		public GameObject bgAlphaSceneStart;

		private Vector2 scrollViewVector = Vector2.zero;
		
		public void OnClick(GameObject gui)
		{
			print(Constants.fwLog + MethodInfo.GetCurrentMethod().DeclaringType + " " + MethodInfo.GetCurrentMethod().Name + " : " + gui.name);
			
			// An object with an empty name falls through with no action.
			if(gui.name == string.Empty) {
			}
			else if(gui.name == "PRINOTO_PopupOk") {
				ClosePopup(true);
			}
			else if(gui.name == "PRINOTO_PopupCancel") {
				ClosePopup(false);
			}
		}
		
		/// <summary>
		/// The debug buttons appear only when Prisalin.IsDebugBuild(true) is true.
		/// </summary>
		private void OnGUI() {		
			if(Prisalin.IsDebugBuild(true)) {
				if(GUI.Button(new Rect(Screen.width-100,0,100,50), "++Gold")) {
					PDataBase.asset[(int)AssetInfo.Type.COIN].Value += 10000;
					if(FindObjectOfType<UI_Ingame>()) {
						FindObjectOfType<UI_Ingame>().UpdateHUD();
					}
				}
				if(GUI.Button(new Rect(Screen.width-100,50,100,50), "++Cash")) {
					PDataBase.asset[(int)AssetInfo.Type.CASH].Value += 10000;
				}
				
				if(GUI.Button(new Rect(Screen.width-200,0,100,50), "++EXP")) {
					UI_Ingame ui_ingame = FindObjectOfType<UI_Ingame>();
					if(ui_ingame) {
						// The Exp goes to the item of the tab that is open in UI_Ingame.
						PData.itemData[ui_ingame.curTab].Exp += 500;
						ui_ingame.Main_UpdateInfo();
					} 
				}
				if(GUI.Button(new Rect(Screen.width-200,50,100,50), "FEVER MODE")) {
					UI_Ingame ui_ingame = FindObjectOfType<UI_Ingame>();
					if(ui_ingame) {
						ui_ingame.main_feverCnt = Constants.feverCnt;
						ui_ingame.Main_AddItemFever();
					} 
				}
			}
		}
		
		/// <summary>
		/// All buttons are hidden first, so only btn[(int)type] is shown: one shows btn[0] and two
		/// shows btn[1], so btn needs at least two entries.
		/// </summary>
		public void OpenPopup(string text, ButtonType type = ButtonType.one, Del okDel = null, object obj = null, bool ani = false)
		{
			this.okDel = okDel;
			this.obj = obj;
		
			foreach(GameObject temp in btn) {
				temp.SetActive(false);
			}

			popup.SetActive(true);
            
            popupSkin.SetActive(true);
			
			label.SetActive(true);
			label.GetComponent<UILabel>().text = text;
			btn[(int)type].SetActive(true);
			
			if(ani) {			
				litRotAni.SetActive(true);
			}
		}

		public void ClosePopup(bool ok = false) {			
			popup.SetActive(false);
			
			if(litRotAni.activeSelf)
				litRotAni.SetActive(false);
			
			// Cancel, or a call with the default false, closes the popup without running the
			// callback.
			if(ok && okDel != null) {
                okDel.Invoke(obj);
			}
		}

		/// <summary>
		/// Coroutine that shows the bar's parent and sets its value; the parent is hidden again
		/// only when setInactive is true and the value is exactly 1, after a short wait.
		/// </summary>
		public IEnumerator Loading(float value, bool setInactive = false) {
			GameObject loadingParent = loading.transform.parent.gameObject;

			if(!loadingParent.activeSelf) loadingParent.SetActive(true);
			loading.value = value;

			if(setInactive && loading.value == 1) {
				yield return new WaitForSeconds(0.001f);
				loadingParent.SetActive(false);
			}
		}
		
		public void SceneStartAni() {
			bgAlphaSceneStart.SetActive(true);
		}
	}
}
