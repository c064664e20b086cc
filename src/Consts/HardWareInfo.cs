/*
 * Serializable settings record with default values for agreement, control type, sound and push
 * toggles, and camera type and rotation.
 */
using System;

namespace Consts
{
    [Serializable]
    public class HardWareInfo
    {
        public bool isAgreeKr = false;
        public int controlType = 0;

        public bool sound_bgm = true;
        public bool sound_eff = true;
        public bool push = true;

        public int cameraType = 1;
        public float cameraYRot = 0.90757126f;
        public float cameraXRot = -1.5707964f;
    }
}
