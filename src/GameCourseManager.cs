using UnityEngine;
using UnityEngine.UI;

// Looks up: child "txtPrompt" (Text).
/// <summary>
/// Runs the tutorial's lessons (GameCourseDataManager) step by step: each teaching step shows its
/// prompt, then waits in its waiting step until the player has done it. Deactivated on skip.
/// </summary>
public class GameCourseManager : MonoBehaviour
{
	public CourseUiManager courseUi;
	public CourseIndex curIndex;
	public CourseSteps curStep;
	public int passCount;

	// Seconds of aiming before the release prompt.
	const float aimStepTime = 2f;
	// Arrows on the target that pass the last lesson (CourseUiManager's imgArrow1, imgArrow2).
	const int passTargetCount = 2;
	int stepOrder;
	float waitTime;
	bool isShot;

	void Start()
	{
		BeginLesson(CourseIndex.shooting);
	}

	void Update()
	{
		ShootStatus status = courseUi.gameControl.getShootStatus();
		if (status == ShootStatus.shootForecast || status == ShootStatus.shooting)
		{
			isShot = true;
		}
		// A shot is over once the next arrow is being drawn.
		bool isShotOver = isShot && (status == ShootStatus.nextDrawPrepare || status == ShootStatus.drawArrow);
		switch (curStep)
		{
		case CourseSteps.waitForAimStep:
			if (status == ShootStatus.aiming)
				NextStep();
			break;
		case CourseSteps.waitForReleaseProm:
			if (status == ShootStatus.aiming)
				waitTime += Time.deltaTime;
			if (waitTime >= aimStepTime)
				NextStep();
			break;
		case CourseSteps.waitForReleaseShoot:
		case CourseSteps.waitForWindPrompt:
		case CourseSteps.waitForFinish:
			if (isShotOver)
				NextStep();
			break;
		case CourseSteps.waitForTargetStep:
			if (passCount >= passTargetCount)
				curStep = CourseSteps.waitForFinish;
			break;
		}
	}

	void BeginLesson(CourseIndex index)
	{
		curIndex = index;
		stepOrder = 0;
		ShowStep(GameCourseDataManager.GetCourseData(index).steps[0]);
	}

	void ShowStep(CourseSteps step)
	{
		transform.Find("txtPrompt").GetComponent<Text>().text = GameCourseDataManager.GetStepPrompt(step);
		if (step == CourseSteps.targetStep)
		{
			courseUi.ShowTarget();
		}
		curStep = GetWaitStep(step);
		waitTime = 0;
		isShot = false;
	}

	static CourseSteps GetWaitStep(CourseSteps step)
	{
		switch (step)
		{
		case CourseSteps.touchToDraw:
			return CourseSteps.waitForAimStep;
		case CourseSteps.moveToAim:
			return CourseSteps.waitForReleaseProm;
		case CourseSteps.releaseToShoot:
			return CourseSteps.waitForReleaseShoot;
		case CourseSteps.windShoot:
			return CourseSteps.waitForWindPrompt;
		default:
			return CourseSteps.waitForTargetStep;
		}
	}

	/// <summary>
	/// The lesson's next step, else the next lesson, else the end of the course.
	/// </summary>
	void NextStep()
	{
		stepOrder++;
		CourseData data = GameCourseDataManager.GetCourseData(curIndex);
		if (stepOrder < data.steps.Count)
		{
			ShowStep(data.steps[stepOrder]);
		}
		else if (GameCourseDataManager.GetCourseData(curIndex + 1) != null)
		{
			BeginLesson(curIndex + 1);
		}
		else
		{
			transform.Find("txtPrompt").GetComponent<Text>().text = string.Empty;
			courseUi.FinishCourse();
			((CourseController)courseUi.gameControl).EndCourse();
			curStep = CourseSteps.over;
		}
	}

	/// <summary>
	/// Called by the course controller for each arrow on the target.
	/// </summary>
	public void RecordHit(int score)
	{
		if (curStep == CourseSteps.waitForTargetStep && score > 0)
		{
			passCount++;
			courseUi.ShowPassTarget(passCount);
		}
	}
}
