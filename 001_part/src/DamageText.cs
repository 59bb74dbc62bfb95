using UnityEngine;

/// <summary>
/// On the OB_DAMAGETEXT prefabs: shows the number that Bimob sends.
/// </summary>
public class DamageText : MonoBehaviour {

	public TextMesh Label_Text;

	void SetTextData(int dam)
	{
		Label_Text.text = string.Empty + dam;
	}
}
