using UnityEngine;

public class ChangeColor : MonoBehaviour {

    private int count = 0;   

    void OnGUI()
    {      
        if (GUI.Button(new Rect(100, 200, 200, 40), "Change"))        
        {
            // Each press applies the scheme for the current count, then advances count, which
            // returns to zero once it passes 2.
            switch (count)
            {
                case 0:
                    MaterialFactory.SetupForView(gameObject, "Red", "Black", "V06_Black");
                    break;
                case 1:
                    MaterialFactory.SetupForView(gameObject, "Blue", "Blue", "V06_White");
                    break;
                case 2:
                    MaterialFactory.SetupForView(gameObject, "Yellow", "Brown", "V07_Red");
                    break;
            }
            if(++count > 2)
            {
                count = 0;
            }
        }
    }
}
