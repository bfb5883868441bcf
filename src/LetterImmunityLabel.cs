// The label on an immune enemy that shows its weakness letter.
public class LetterImmunityLabel : UILabel
{
}
