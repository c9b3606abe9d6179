/*
 * Shows an optional logo button whose URL and two textures are read at startup from an fsdata
 * folder beside the game data, and opens that URL when clicked. Start runs the loading coroutines
 * in order and deactivates the object if the build flag is off, the URL is missing or either
 * texture fails to load. tk2dUIItem events move the button between states. Each state change
 * resizes the quad and collider to the texture being shown and swaps the material's texture. Hover
 * shows the second texture, and every other state shows the first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace TimeManagerEngine
{
    [RequireComponent(typeof(tk2dUIItem))]
    public class MPCbutton : MonoBehaviour 
    {
        /// <summary>
        /// Only kHoverOver, kPressed and kDisabled get their own branch in ChangeTexture; kNormal
        /// and kNumStates fall through to the default branch.
        /// </summary>
        public enum eMPCButtonState
        {
            kNormal,
            kHoverOver,
            kPressed,
            kDisabled,
            kNumStates
        };

        public Material buttonMaterial;
        public Transform buttonTransform;
        public BoxCollider buttonCollider;

        private Texture2D normalTexture;
        private Texture2D activeTexture;

        private tk2dUIItem uiItem;
        eMPCButtonState buttonState = eMPCButtonState.kNormal;

        private string website_url = string.Empty;
        /// <summary>
        /// Starts at one, so its z stays 1 while x and y are overwritten with texture pixel sizes.
        /// </summary>
        private Vector3 scale = Vector3.one;

        IEnumerator Start()
        {
            if (!ProjectSettings.I.isMPC_build)
            {
                gameObject.SetActive(false);
                yield break;
            }

            yield return StartCoroutine(LoadWebsiteUrl());

            if (string.IsNullOrEmpty(website_url))
            {
                gameObject.SetActive(false);
                yield break;
            }

            yield return StartCoroutine(LoadTextures());

            if (normalTexture == null || activeTexture == null)
            {
                gameObject.SetActive(false);
                yield break;
            }

            // Assigning the property to itself runs ChangeTexture, which applies the normal
            // texture and its size once loading has succeeded.
            ButtonState = ButtonState;
            yield break;
        }

        IEnumerator LoadWebsiteUrl()
        {
            // On macOS the data path lies inside the app bundle's Contents folder, so the OSX path
            // climbs one more level to reach the same fsdata folder.
            string filePath = "file://" + Application.dataPath + "/../fsdata/website.url";
            if (Application.platform == RuntimePlatform.OSXPlayer)
                filePath = "file://" + Application.dataPath + "/../../fsdata/website.url";

            string resStrings = string.Empty;
            var www = new WWW(filePath);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                resStrings = www.text;
            }

            if (!string.IsNullOrEmpty(resStrings))
            {
                // Each line is read as key=value, and the first line containing URL or url
                // supplies the trimmed value, so "URL = example" yields "example".
                string[] rows = resStrings.Split('\n');
                string valueString = string.Empty;

                for (int i = 0; i < rows.Length; i++)
                {
                    // With no '=' in the line, IndexOf returns -1, so the whole line is taken as
                    // the value.
                    valueString = rows[i].Substring(rows[i].IndexOf("=") + 1);
                    valueString = valueString.Trim();
                    if (rows[i].Contains("URL") || rows[i].Contains("url"))
                    {
                        website_url = valueString;
                        break;
                    }
                }
            }

            yield break;
        }

        IEnumerator LoadTextures()
        {
            string filePath = "file://" + Application.dataPath + "/../fsdata/logo_na.png";
            if (Application.platform == RuntimePlatform.OSXPlayer)
                filePath = "file://" + Application.dataPath + "/../../fsdata/logo_na.png";

            var www = new WWW(filePath);
            yield return www;

            // A failed load leaves the field null, which Start treats as a reason to hide the
            // button.
            if (string.IsNullOrEmpty(www.error) && www.texture != null)
            {
                normalTexture = www.texture;
            }

            // The second image is used only for the hover state.
            filePath = "file://" + Application.dataPath + "/../fsdata/logo_a.png";
            if (Application.platform == RuntimePlatform.OSXPlayer)
                filePath = "file://" + Application.dataPath + "/../../fsdata/logo_a.png";

            www = new WWW(filePath);
            yield return www;

            if (string.IsNullOrEmpty(www.error) && www.texture != null)
            {
                activeTexture = www.texture;
            }
        }

        public eMPCButtonState ButtonState
        {
            get
            {
                return buttonState;
            }
            set
            {
                // Every assignment, even of the same value, reapplies the texture and size through
                // ChangeTexture.
                buttonState = value;
                ChangeTexture();
            }
        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps handlers from stacking up when
            // the object is re-enabled. OnRelease also maps to HandleOnUp, so releasing away from
            // the button still returns it to normal.
            uiItem = GetComponent<tk2dUIItem>();
            if (uiItem != null)
            {
                uiItem.OnHoverOver += HandleOnHoverOver;
                uiItem.OnHoverOut += HandleOnHoverOut;
                uiItem.OnDown += HandleOnDown;
                uiItem.OnUp += HandleOnUp;
                uiItem.OnRelease += HandleOnUp;
                uiItem.OnClick += HandleOnClick;
            }
        }

        void OnDisable()
        {
            uiItem = GetComponent<tk2dUIItem>();
            if (uiItem != null)
            {
                uiItem.OnHoverOver -= HandleOnHoverOver;
                uiItem.OnHoverOut -= HandleOnHoverOut;
                uiItem.OnDown -= HandleOnDown;
                uiItem.OnUp -= HandleOnUp;
                uiItem.OnRelease -= HandleOnUp;
                uiItem.OnClick -= HandleOnClick;
            }
        }

        void ChangeTexture()
        {
            // Until both textures have loaded, Start applies the state when they have.
            if (normalTexture == null || activeTexture == null)
                return;
            uiItem = GetComponent<tk2dUIItem>();
            uiItem.enabled = true;
            if (this.buttonState == eMPCButtonState.kHoverOver)
            {
                // Quad scale and collider size equal the texture's pixel dimensions. For example,
                // a 240x90 texture gives a scale of (240, 90, 1) and the same collider size.
                scale.x = activeTexture.width;
                scale.y = activeTexture.height;
                buttonTransform.localScale = scale;
                buttonCollider.size = scale;
                buttonMaterial.mainTexture = activeTexture;
                uiItem.enabled = true;
            }
            else if (this.buttonState == eMPCButtonState.kPressed)
            {
                scale.x = normalTexture.width;
                scale.y = normalTexture.height;
                buttonTransform.localScale = scale;
                buttonCollider.size = scale;
                buttonMaterial.mainTexture = normalTexture;
                uiItem.enabled = true;
            }
            else if (this.buttonState == eMPCButtonState.kDisabled)
            {
                scale.x = normalTexture.width;
                scale.y = normalTexture.height;
                buttonTransform.localScale = scale;
                buttonCollider.size = scale;
                buttonMaterial.mainTexture = normalTexture;
                // Disabling the UI item stops further input events; every other state turns it
                // back on at the top of the method.
                uiItem.enabled = false;
            }
            else
            {
                scale.x = normalTexture.width;
                scale.y = normalTexture.height;
                buttonTransform.localScale = scale;
                buttonCollider.size = scale;
                buttonMaterial.mainTexture = normalTexture;
            }
        }

        void HandleOnHoverOut()
        {
            // Handlers skip state changes while disabled, so only code that sets ButtonState
            // directly can leave kDisabled.
            if (ButtonState != eMPCButtonState.kDisabled)
            {
                ButtonState = eMPCButtonState.kNormal;
            }
        }

        void HandleOnHoverOver()
        {
            if (ButtonState != eMPCButtonState.kDisabled)
            {
                ButtonState = eMPCButtonState.kHoverOver;
            }
        }

        void HandleOnDown()
        {
            if (ButtonState != eMPCButtonState.kDisabled)
            {
                ButtonState = eMPCButtonState.kPressed;
            }
        }

        void HandleOnUp()
        {
            if (ButtonState != eMPCButtonState.kDisabled)
            {
                ButtonState = eMPCButtonState.kNormal;
            }
        }

        void HandleOnClick()
        {
            // Resets the button's look to normal before the URL is handed to the system to open.
            HandleOnUp();
            Application.OpenURL(website_url);
        }
    }    
}
