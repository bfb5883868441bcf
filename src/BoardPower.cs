public enum BoardPower
{
    None,
    DoubleLetter,
    TripleLetter,
    DoubleWord,
    TripleWord,
    AttackAll
}
