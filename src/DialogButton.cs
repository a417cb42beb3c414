/*
 * Serializable group of the image, text and button making one dialog button.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DialogButton
{  
    public Image buttonImage;
    public Text buttonText;
    public Button buttonComponent;
}
