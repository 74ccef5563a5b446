using UnityEngine;

namespace OBTARO.TowerBoxing
{
    [ExecuteInEditMode]
    public class AdjustCamera : MonoSingleton<AdjustCamera>
    {

        [SerializeField]
        private tk2dCamera _tk2dCamera;

        [SerializeField]
        private UIRoot _uiRoot;

        [SerializeField]
        private bool _adjustSpritesPositions;

        [SerializeField]
        private float _spritePositionAdjustementRatio = 1f;

        private void Start()
        {
            Adjust();
        }

        private void Adjust()
        {
            if (_tk2dCamera != null && _uiRoot != null)
            {
                float value = AdjustValue(_tk2dCamera.NativeResolution.x, _tk2dCamera.TargetResolution.x, 160f, false);
                _tk2dCamera.ZoomFactor = value;

                float width = ((Screen.height / 2f) / PixelScale) / DensityMultiplier;

                value = AdjustValue(_tk2dCamera.NativeResolution.x, _tk2dCamera.TargetResolution.x, 160f, true);

                _uiRoot.manualHeight = Mathf.FloorToInt(width / value);
            }

            if (_adjustSpritesPositions)
            {
                if (_tk2dCamera != null)
                {
                    //Adjust all sprites positions
                    Transform[] sprites = _tk2dCamera.GetComponentsInChildren<Transform>();
                    foreach (var sprite in sprites)
                    {
                        if (sprite.GetComponent<tk2dCameraAnchor>() == null)
                        {
                            Vector3 position = sprite.localPosition;
                            position.x = position.x * _spritePositionAdjustementRatio;
                            position.y = position.y * _spritePositionAdjustementRatio;

                            sprite.localPosition = position;
                        }
                    }
                }

                _spritePositionAdjustementRatio = 1f;
                _adjustSpritesPositions = false;
            }
        }

        /// <summary>
        /// Calculates the value of Zoom Factor
        /// 
        /// Native:   it is the Base(normalized) screen resolution from which all your assets have been constructed.
        ///             iPhone (480x320) 
        ///             iPad (1024x768)
        /// 
        /// Target:   for Android this corresponds to a "good" quality setting for the most efficient performance and bandwidth usage. 
        ///           A lower res target, although resulting in a crisper image, may not be suitable for anything other than advertising and promotion. (we use the bigest screen size possible)
        ///            
        /// 
        /// Imageing a Display of 640x480
        /// Important points:
        /// 
        /// zoomFactor = the amount a native screen’s resolution needs to be adjusted to match that of the target resolution.       
        /// Legacy Image Mode:
        ///    If your display resolution is greater than that of the Target Resolution the engine will use a ﻿texture resolution from Legacy Image Mode to best match the target. In this scenario resolutions would be adjusted in the ratio of 1/2 or 1/4.
        ///    Plateform Resolution [640×480] is greater than or equal target resolution [480×320].
        ///    Target resolution is equal to [480x320]
        ///    Plateform Resolution [640x480] is equal to target resolution [480×320] * legacy [2]
        ///    Engine will adjust based on above parameters.
        /// 
        /// 
        /// 
        /// </summary>
        /// <param name="native">Picks size of the display. PS It is a base resolution</param>
        /// <param name="target"> What we are going to target the base resolution</param>
        /// <param name="ipad">Ipad resolution (needed to calculate ground and wall animation clip scale compensation)</param>
        /// <param name="ui">Is UI elements?</param>
        private float AdjustValue(float native, float target, float ipad, bool ui)
        {
            float ipadWidth = ipad; //given 640x480 for Ipad 
            float adjust = ipadWidth / native;

            //compensation is for iphone 4, 4s, 540 scale needed to apply from backgroudn and forund
            float compensation = 1f;
            if (ScreenHelper.Ratio == ScreenRatio.r4x3)
            {
                compensation = adjust;
            }
            else
            {

                if (ui == false)
                {
                    compensation = target / DensityMultiplier / 640f;

                }


            }

            return target / (native * compensation * PixelScale * 2f * DensityMultiplier);
        }

        /*
         * Ratio/Size	3:2	5:3	16:9	15:9	16:10
         * 640x480	    0.75	0.8	0.666...	0.666...	0.75
         * 720x480	    1	1.125	1.125	1	1.2
         * 720x576	    1.125	1.25	1.25	1.25	1.125
         * 800x480	    0.8333...	0.8666...	0.75	0.75	0.8333...
         * 800x600	    0.6666...	0.75	0.75	0.75	0.75
         * 830x416	    0.6666...	0.6944...	0.62	0.625	0.6944... 
         */
        
        public float DensityMultiplier
        {
            get
            {
                if (Screen.height > 1280f)
                {
                    //Retina
                    return 2f;
                    
                }
                else if (Screen.height < 500f)
                {
                    return 0.5f;
                    
                }
                else {
                    return 1f;
                }
                
            }
        }

        private float PixelScale
        {
            get { return 3f; }   
        }

        public float ScreenWidth
        {
            get { return _tk2dCamera.NativeResolution.x / _tk2dCamera.ZoomFactor; }   
        }
    }

}
