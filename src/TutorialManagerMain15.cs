/// <summary>
/// Shows or hides level 15's hint hands by id (1 to 9, one per tool), as Level15Controller opens
/// and closes each step.
/// </summary>
public class TutorialManagerMain15 : TutorialManagerMain<TutorialManagerMain15> {
}
