/// <summary>
/// Shows or hides the dress-up hint hands by id (1 to 9, one per category), as Level14Controller
/// and Level17Controller open and close each bar.
/// </summary>
public class TutorialManagerMain14 : TutorialManagerMain<TutorialManagerMain14> {
}
