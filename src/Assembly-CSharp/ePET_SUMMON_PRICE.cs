// 펫 소환 인덱스 (Pet_RndPick 테이블의 행)
public enum ePET_SUMMON_PRICE
{
    PET_SUMMON_PRICE_1 = 100,
    PET_SUMMON_PRICE_10 = 101,
    PET_SUMMON_PRICE_20 = 102,
}
