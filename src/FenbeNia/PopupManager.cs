/*
 * Empty singleton, created as its own GameObject on first Instance access.
 */
using UnityEngine;

namespace FenbeNia
{
	public class PopupManager : PrinoToSingletonNewGameObject<PopupManager>
	{
	}
}
