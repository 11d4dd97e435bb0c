/// <summary>
/// Level 12's hint hands; Level12Controller shows and hides hand id (1 to 7) through Instance.
/// </summary>
public class TutorialManagerMain12 : TutorialManagerMain<TutorialManagerMain12> {
}
