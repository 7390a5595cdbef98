using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The info popup; AvatarUI.OnInfo writes the description into des.
/// </summary>
public class HelpPopUp : MonoBehaviour
{
	public Text des;
}
