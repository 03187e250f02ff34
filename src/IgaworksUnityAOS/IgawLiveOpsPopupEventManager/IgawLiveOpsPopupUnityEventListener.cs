using UnityEngine;

namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
    /// <summary>
    /// Callbacks for the live-ops popup buttons, one call per click.
    /// </summary>
    interface IgawLiveOpsPopupUnityEventListener
    {
        void onPopupClick(); // called after popup's ACTION button click

		void onCancelPopupBtnClick(); // called after popup's CANCEL button click

	}
}
