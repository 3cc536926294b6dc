using UnityEngine;

/**
 * Rating table. First question: do you enjoy the game? Yes leads to the rate question,
 * no to the feedback question; the buttons act on the state they are put in.
 */
public class scr_Rating : MonoBehaviour
{
	private const int YESCLICKED = 1;
	private const int NOCLICKED = 2;

	public GameObject question;
	public GameObject rateQuestion;
	public GameObject feedbackQuestion;
	public GameObject thankYou;
	public GameObject yesButton;
	public GameObject noButton;

	private int state;

	public int getState()
	{
		return state;
	}

	public void setState(int state)
	{
		this.state = state;
	}

	public void yesClicked()
	{
		showQuestion(rateQuestion, YESCLICKED);
	}

	public void noClicked()
	{
		showQuestion(feedbackQuestion, NOCLICKED);
	}

	public void showThankYou()
	{
		rateQuestion.SetActive(false);
		feedbackQuestion.SetActive(false);
		yesButton.SetActive(false);
		noButton.SetActive(false);
		thankYou.SetActive(true);
	}

	private void showQuestion(GameObject nextQuestion, int buttonState)
	{
		question.SetActive(false);
		nextQuestion.SetActive(true);
		yesButton.GetComponent<scr_RatingYesButton>().changeState(buttonState);
		noButton.GetComponent<scr_RatingNoButton>().changeState(buttonState);
	}
}
