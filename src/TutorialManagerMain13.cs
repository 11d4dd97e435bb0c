/// <summary>
/// Shows or hides level 13's hint hands by id (1 to 9), as Level13Controller and SprayPopup open
/// and close each step.
/// </summary>
public class TutorialManagerMain13 : TutorialManagerMain<TutorialManagerMain13> {
}
