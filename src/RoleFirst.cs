/*
 * A click selects first-person view by setting ViewPointSwitch.role to 1 and flagging the change
 * for ViewPointSwitch.Update.
 */
using UnityEngine;

public class RoleFirst : MonoBehaviour
{	
	void OnClick()
	{
		ViewPointSwitch.role = 1;
        ViewPointSwitch.isChangedRole = true;
	}

}
