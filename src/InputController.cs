/*
 * Turns pointer input into OnDown and OnUp messages for colliders on the UI layer, and adds page
 * switching on the players screen. Outside that screen, a press sends OnDown. On it, the A and S
 * keys or a horizontal touch swipe of more than 100 pixels change the page, and a release sends
 * OnUp unless the pages are still moving.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    private enum ETrigger
    {
        Up,
        Down,
        Press
    }

    private const int LEFT_MOUSE_BUTTON = 0;

    /// <summary>
    /// Bit 5 is set, so only colliders on layer 5, Unity's default UI layer, are hit.
    /// </summary>
    private const int UI_LAYER_MASK = 32;
    [SerializeField]
    private PlayersMenu pm;

    private Vector2 startPos;

    private Vector2 direction;

    private bool directionChosen;

    private void Update()
    {
        if (GUIController.State != GUIController.EState.Players)
        {
            if (Input.GetMouseButtonDown(InputController.LEFT_MOUSE_BUTTON))
            {
                this.SendTrigger(InputController.ETrigger.Down);
            }
        }
        else if (GUIController.State == GUIController.EState.Players)
        {
            if (this.pm.PageCount > 1)
            {
                if (Input.GetKeyDown(KeyCode.A))
                {
                    this.pm.SwitchPage(-1);
                }
                else if (Input.GetKeyDown(KeyCode.S))
                {
                    this.pm.SwitchPage(1);
                }
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            this.startPos = touch.position;
                            this.directionChosen = false;
                            break;
                        case TouchPhase.Moved:
                            // Offset from where the touch started, in screen pixels, updated on
                            // every move.
                            this.direction = touch.position - this.startPos;
                            break;
                        case TouchPhase.Ended:
                            this.directionChosen = true;
                            break;
                    }
                }
                if (this.directionChosen)
                {
                    // A left swipe, such as from x 500 to 350 (-150), moves to the next page; a
                    // right swipe moves back.
                    if (this.direction.x < -100f)
                    {
                        this.pm.SwitchPage(1);
                    }
                    else if (this.direction.x > 100f)
                    {
                        this.pm.SwitchPage(-1);
                    }
                    // Cleared so that one swipe switches only one page.
                    this.direction = Vector2.zero;
                    this.directionChosen = false;
                }
            }
            if (Input.GetMouseButtonUp(LEFT_MOUSE_BUTTON) && !this.pm.pagesInMove)
            {
                this.SendTrigger(InputController.ETrigger.Up);
            }
        }
    }

    private void SendTrigger(InputController.ETrigger type)
    {
        // Moves the screen position into world space so it can be tested against 2D colliders.
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D collider2D = Physics2D.OverlapPoint(point, UI_LAYER_MASK);
        if (collider2D != null)
        {
            string methodName = null;
            switch (type)
            {
                case InputController.ETrigger.Down:
                    methodName = "OnDown";
                    break;
                case InputController.ETrigger.Up:
                    methodName = "OnUp";
                    break;
            }
            // DontRequireReceiver avoids an error when the hit object has no matching handler.
            collider2D.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
