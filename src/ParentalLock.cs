/*
 * A parental gate that shows a random arithmetic question and raises onAnswerCorrect when the
 * typed digits match the answer. DisplayParentalLock toggles the panel, disables the listed
 * buttons while it is open, and clears all subscribers when it closes, so callers subscribe after
 * opening it. CheckAnswer appends one digit per call and compares the whole input, and DeleteLast
 * removes the last digit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParentalLock : MonoBehaviour {

    private enum OPERATOR
    {
        Divide,
        Multiply,
        Add,
        Subtract
    }

    public delegate void OnVerifyAnswer();
    public event OnVerifyAnswer onAnswerCorrect;

    [SerializeField]
    private GameObject parentalUI;
    [SerializeField]
    private Text inputField;
    [SerializeField]
    private Text questionText;
    private float value1, value2, answer;
    private string question;

    [SerializeField]
    private Utils.Button[] buttons;

    public void DisplayParentalLock()
    {
        inputField.text = string.Empty;
        // The panel toggles, and onOff is the opposite of its new state, so the buttons are off
        // exactly while the panel shows.
        parentalUI.SetActive(parentalUI.activeSelf ? false : true);

        bool onOff = parentalUI.activeSelf ? false : true;

        foreach (Utils.Button button in buttons)
        {
            button.enabled = onOff;
        }
            

        if (parentalUI.activeSelf)
        {
            CreateQuestion();
        }
        else
        {
            // Dropping subscribers on close keeps an earlier caller's action from firing on a
            // later correct answer.
            onAnswerCorrect = null;
        }

        
    }

    private void CreateQuestion()
    {
        // The operator is fixed to Add. With Random.Range's int overload both values lie in 1 to
        // 9, so answers lie in 2 to 18.
        OPERATOR op = OPERATOR.Add;
        value1 = Random.Range(1, 10);
        value2 = Random.Range(1, 10);
        switch (op)
        {
            case OPERATOR.Divide:
                answer = value1 / value2;
                question = "Divide : " + value1 + " /  " + value2;
                break;
            case OPERATOR.Multiply:
                answer = value1 * value2;
                question = "Multiply : " + value1 + " *  " + value2;
                break;
            case OPERATOR.Add:
                answer = value1 + value2;
                question = value1 + " + " + value2;
                break;
            case OPERATOR.Subtract:
                answer = value1 - value2;
                question = "Subtract : " + value1 + " - " + value2;
                break;
            default:
                break;
        }

        // A result with a decimal point gets a new question by recursion, so only whole answers
        // are shown.
        if (answer.ToString().Contains("."))
        {
            CreateQuestion();
        }
        else
        {
            questionText.text = question;
        }

        Debug.Log(answer);
    }

    public void CheckAnswer(float userAnswer)
    {
        // For example, for 7 + 5 the answer text is "12". Typing 1 gives "1", which does not
        // match, and typing 2 gives "12" and fires the event. The input is cleared only on a
        // correct answer.
        inputField.text += userAnswer;

        if (answer.ToString() == inputField.text && onAnswerCorrect != null)
        {
            inputField.text = string.Empty;

            Debug.Log("[ParentalLock] Answer is correct");

            onAnswerCorrect.Invoke();

        }
        else if (onAnswerCorrect == null)
        {
            Debug.Log("[ParentalLock] Answer events not filled on: " + gameObject.name);
        }
        else Debug.Log("[ParentalLock] Answer is incorrect");
    }

    public void DeleteLast()
    {
        if (inputField.text.Length > 0)
        {
            inputField.text = inputField.text.Remove(inputField.text.Length - 1);
        }
    }

}
