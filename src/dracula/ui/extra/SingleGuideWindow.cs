/*
 * Guide article window shown as a slideshow. It restyles the optional background fill, finds the
 * slide area and hands it to showGuideForLevel with the current level number, then makes the back
 * button close the window.
 */
using dracula.ui.d9;
using ni.game.based;
using ni.ui;
using TweenTools;
using UnityEngine;

namespace dracula.ui.extra
{
    /// <summary>
    /// Окно статьи из справочника в виде слайдшоу
    /// </summary>
    public class SingleGuideWindow : ExtraBoxWindow
    {
        private ni.game.based.ui.NISlideAreaNew mySlider;

        /// <summary>
        /// Вызывается при каждом создании окна
        /// </summary>
        protected override void onCreated()
        {
            base.onCreated();

            MeshAnimatorObject bgfill = getChildByName<MeshAnimatorObject>("backgroundFill");
            if (bgfill != null)
            {
                //подправляем задник
                bgfill.myMeshAnimator.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 45.0f);
                // The fill is rotated 45 degrees and drawn with the white pixel texture, so its
                // colour comes only from the RGBT tint set next.
                D.ResourceHandle<Texture> whitePixel = AppInfo.meshAnimationManager.findResource<Texture>(ni.game.logic.SystemStrings.str_whitePixelPath);
                bgfill.myMeshAnimator.rendererHolder.setTexture(whitePixel.getValue());
                bgfill.myMeshAnimator.rendererHolder.setRGBT(new Vector4(0.2706f, 0.2627f, 0.4784f, 1.0f));
                bgfill.myMeshAnimator.rendererHolder.updateShader();
            }

            mySlider = getChildByName<ni.game.based.ui.NISlideAreaNew>("NISlideAreaNew");
            // Pages are chosen by the level number of the current LevelObject.
            int levelIndexForGuidePages = LevelObject.getLevelObject().getLevelNum();
            showGuideForLevel(levelIndexForGuidePages, this, mySlider);
            setBackButtonCloseWindow();
        }
    }
}
