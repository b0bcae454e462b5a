using ni.camera;
using ni.ui;
using UnityEngine;

namespace dracula.ui
{
    public static class DraculaUIHelper
    {
        /// <summary>
        /// Distance of a corner button's centre from the screen's edges.
        /// </summary>
        private const float CornerButtonMargin = 0.8f;

        public static void setLeftBottomButtonPosition(NIButton button)
        {
            button.transform.position = new Vector3(CameraUtils.getMinX() + CornerButtonMargin, CameraUtils.getMinY() + CornerButtonMargin,
                button.transform.position.z);
        }
    }
}
