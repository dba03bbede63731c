/*
 * Acts as a drop target for country labels. An entering label is moved to the anchor selected by
 * this target's own name, then checked by name. An equal name removes that label's DragController
 * and reports a correct placement to GameControllerScene22. Any other name strips DragController
 * from all four labels and reports an incorrect placement.
 */
using UnityEngine;

public class DetectTextControllerScene22 : MonoBehaviour
{
    public GameControllerScene22 gameController;
    public string firstCountryTextString;
    public string secoundCountryTextString;
    public string thirdCountryTextString;
    public string fourthCountryTextString;

    public Transform firstCountryTextPosition;
    public Transform secoundCountryTextPosition;
    public Transform thirdCountryTextPosition;
    public Transform fourthCountryTextPosition;

    public GameObject[] countryTexts;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Which anchor is used depends only on this target's name, so mismatched labels are
        // snapped here too. A name outside the four strings leaves the label unmoved.
        if (this.gameObject.name == firstCountryTextString)
        {
            collision.gameObject.transform.position = firstCountryTextPosition.position;
        }
        else if (this.gameObject.name == secoundCountryTextString)
        {
            collision.gameObject.transform.position = secoundCountryTextPosition.position;

        }
        else if (this.gameObject.name == thirdCountryTextString)
        {
            collision.gameObject.transform.position = thirdCountryTextPosition.position;

        }
        else if (this.gameObject.name == fourthCountryTextString)
        {
            collision.gameObject.transform.position = fourthCountryTextPosition.position;
        }

        // string.Compare returns 0 only for equal names, which marks the label as placed on its
        // own target.
        if (string.Compare(this.gameObject.name, collision.gameObject.name) == 0)
        {
            Destroy(collision.gameObject.GetComponent<DragController>());
            gameController.setCorrectFlag();
        }
        else
        {
            // countryTexts must hold at least four labels. Setting the incorrect flag makes
            // GameControllerScene22.Update show the failure result on its next frame.
            Destroy(countryTexts[0].gameObject.GetComponent<DragController>());
            Destroy(countryTexts[1].gameObject.GetComponent<DragController>());
            Destroy(countryTexts[2].gameObject.GetComponent<DragController>());
            Destroy(countryTexts[3].gameObject.GetComponent<DragController>());

            gameController.setIncorrectFlag();
        }
    }
}
