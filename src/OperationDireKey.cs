/*
 * Maps on-screen direction controls to the static FirstPersonRotateMove axes. Each press sets one
 * axis to plus or minus one, and release sets both axes to zero.
 */
using UnityEngine;

public class OperationDireKey : MonoBehaviour
{

    private void forward()
    {
        FirstPersonRotateMove.vertical = 1.0f;
    }

    private void recede()
    {
        FirstPersonRotateMove.vertical = -1.0f;
    }

    private void left()
    {
        FirstPersonRotateMove.horizontal = -1.0f;
    }

    private void right()
    {
        FirstPersonRotateMove.horizontal = 1.0f;
    }

    private void release()
    {
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
        // Release clears both axes, so letting go of one direction also stops movement along the
        // other.
        FirstPersonRotateMove.horizontal = 0;
        FirstPersonRotateMove.vertical = 0;

        
    }
        

       
}
