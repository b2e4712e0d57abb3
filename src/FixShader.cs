/*
 * Outside simulator mode, passes this component and true to Galrarel.Extension.FixShader on Awake.
 */
using UnityEngine;

public class FixShader : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        if(ReefSettings.simulatorMode)
        {
            return;
        }

        Galrarel.Extension.FixShader(this, true);
    }
}
