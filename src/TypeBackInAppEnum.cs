/// <summary>
/// Back1 to back25, implicitly numbered 0 to 24 in order, then DarkUse (25).
/// </summary>
public enum TypeBackInAppEnum
{
  back1,
  back2,
  back3,
  back4,
  back5,
  back6,
  back7,
  back8,
  back9,
  back10,
  back11,
  back12,
  back13,
  back14,
  back15,
  back16,
  back17,
  back18,
  back19,
  back20,
  back21,
  back22,
  back23,
  back24,
  back25,
  DarkUse,
}
