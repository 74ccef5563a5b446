/*
 * Fetches localised text from a LocalisationManager and writes it into the UILabel on the same
 * object, then optionally shrinks the label to a set width and stretches other objects by how much
 * the label width changed. The key is wordKey unless a build-type entry overrides it; with no key
 * the label's current text is used, and failing that the object's name. The first localisation
 * records the label's width and scale, and later fits and resizes are measured against those
 * recorded values.
 */
using System.Collections.Generic;
using OBTARO.TowerBoxing.Settings;
using UnityEngine;
using Tortavel.ToolKit;

namespace OBTARO.TowerBoxing.Localisation
{
    /// <summary>
    /// Pairs a build type with the key to use instead of wordKey when the running build matches.
    /// </summary>
    [System.Serializable]
    public class BPLocaliseBuildTypeSpecificKey
    {
        public BuildType buildType;
        public string customKey;
    }

    public class LocaliseLabel : MonoBehaviour
    {

        public string wordKey;
        public BPLocaliseBuildTypeSpecificKey[] customKeys;

        public GameObject resizeGameObject;
        public GameObject[] resizeGameObjects;

        public bool fitIntoWidth;

        public bool localiseAutomatically = true;
        public LocalisationPages page = LocalisationPages.General;

        public bool localiseOnStart;

        public bool resizeObjects;
        public bool resizeGameObjectBothWay;

        public string customLocalisationMissingString = string.Empty;

        public int widthToFitInto;

        private string finalWordKey
        {
            get
            {
                string result = wordKey;

                if (customKeys != null && customKeys.Length > 0)
                {
                    // Loops over every entry without stopping, so if several match the current
                    // build type the last one wins.
                    foreach (var buildTypeSpecifKey in customKeys)
                    {
                        if (buildTypeSpecifKey.buildType == SimpleSingleton<GlobalSettings>.Instance.BuildType)
                        {
                            result = buildTypeSpecifKey.customKey;
                        }
                    }
                }

                return result;
            }
            set
            {
                this.wordKey = value;
            }
        }

        private UILabel label;
        private float originalLabelWidth;
        private Vector3 originalLabelScale;

        private List<Vector3> originalResizeObjectsScale = new List<Vector3>();

        void Start()
        {
            if (localiseOnStart)
            {
                Localize(SimpleSingleton<LocalisationManager>.Instance);
            }
        }

        public void Localize(LocalisationManager localisationManager)
        {
            if (!localiseAutomatically)
            {
                return;
            }

            Localize(localisationManager, true);
        }

        public void Localize(LocalisationManager localisationManager, bool forceLocalisation)
        {
            if (!forceLocalisation) return;

            UILabel l = GetComponent<UILabel>();

            if (string.IsNullOrEmpty(finalWordKey) && l != null)
            {
                // Promotes the label's current text to the key, so later calls look up the same
                // key.
                finalWordKey = l.text;
            }

            string obtainedText = string.IsNullOrEmpty(finalWordKey) ? localisationManager.Get(name, page) : localisationManager.Get(finalWordKey, page);


            if (l != null)
            {
                //get original width only on first try;
                if (originalLabelWidth == 0)
                {
                    // A label whose measured width is 0 is recorded again on the next call.
                    originalLabelWidth = GetLabelWidth(l);
                    originalLabelScale = l.transform.localScale;
                }

                label = l;

                UpdateLocalisationText(obtainedText);
            }
            else
            {
                ZedLogger.Log("UILabel not found.", LoggerContext.General);
            }
        }

        /// <summary>
        /// Needs label to have been set by a Localize call that found a UILabel.
        /// </summary>
        public void UpdateLocalisationText(string newText)
        {
            // Only when a custom string is set does a "{missing_" marker in the text get replaced
            // by it.
            if (customLocalisationMissingString.Length > 0)
            {
                if (newText.Contains("{missing_"))
                {
                    newText = customLocalisationMissingString;
                }
            }
            label.text = newText;

            // Measured after the new text is assigned and before any fitting scale change, then
            // compared with the recorded original width.
            float currentLabelWidth = GetLabelWidth(label);


            if (fitIntoWidth)
            {
                FitLabelIntoLineWidth(label);
            }

            if (resizeObjects)
            {
                ResizeGameObjects(originalLabelWidth, currentLabelWidth);
            }
        }

        private void FitLabelIntoLineWidth(UILabel label)
        {
            float labelCurrentWidth = GetLabelWidth(label);
            // Scale resets to the recorded original before checking, so a shorter text restores
            // full size.
            label.transform.localScale = originalLabelScale;

            if (labelCurrentWidth > widthToFitInto && widthToFitInto > 0)
            {
                float ratio = widthToFitInto / labelCurrentWidth;
                // Scale is taken from the original one, so fitting again does not shrink it further.
                // For example, width 200 fitted into 150 scales by 0.75.
                label.transform.localScale *= ratio;
            }
        }

        private void ResizeGameObjects(float oldWidth, float newWidth)
        {
            Vector3 newScale;
            // This is a width difference added to each object's x scale: original 100, new 130
            // adds 30.
            float ratio = newWidth - oldWidth;

            if (ratio < 0 && !resizeGameObjectBothWay)
            {
                return;
            }

            int i = 0;

            foreach (GameObject go in resizeGameObjects)
            {
                newScale = go.transform.localScale;
                newScale.x = GetOriginalScaleForGameObject(i, go).x + ratio;
                go.transform.localScale = newScale;

                i++;
            }

            if (resizeGameObject != null)
            {
                newScale = resizeGameObject.transform.localScale;
                // The single object takes the index after the array entries, so its recorded scale
                // never collides with theirs.
                newScale.x = GetOriginalScaleForGameObject(i, resizeGameObject).x + ratio;
                resizeGameObject.transform.localScale = newScale;

                i++;
            }
        }

        private float GetLabelWidth(UILabel label)
        {
            return label.width;
        }

        private Vector3 GetOriginalScaleForGameObject(int objectIndex, GameObject go)
        {
            // The first request for an index records the object's current scale; later calls reuse
            // it, so repeated resizes do not accumulate.
            if (originalResizeObjectsScale.Count <= objectIndex)
            {
                originalResizeObjectsScale.Add(go.transform.localScale);
                return originalResizeObjectsScale[objectIndex];
            }
            else
            {
                return originalResizeObjectsScale[objectIndex];
            }
        }
    }



}
