/*
 * Computes level-dependent float values as a quadratic in level minus one, with its three
 * coefficients kept in encoded form, plus the sum of whichever Curve segments cover the level and
 * match the difficulty. lfloat is the abstract base, adding null-tolerant static lookups and
 * rounding to int. qfloat implements it and gathers curves through Add, so it works with
 * collection initializers. ApplyKoef scales a parameter's value by a level-dependent coefficient.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[Serializable]
public class Curve
{
    public int from, to;
    public float add;
    public float addPerLevel;
    public DifficultyLevel? difficultyLevel;

    public Curve(int from, int to, float add, float addPerLevel = 0)
    {
        this.from = from;
        this.to = to;
        this.add = add;
        this.addPerLevel = addPerLevel;
        difficultyLevel = null;
    }

    public Curve(DifficultyLevel difficultyLevel, int from, int to, float add, float addPerLevel = 0)
    {
        this.from = from;
        this.to = to;
        this.add = add;
        this.addPerLevel = addPerLevel;
        this.difficultyLevel = difficultyLevel;
    }

    /// <summary>
    /// Linear within the inclusive range and 0 outside it; a curve with no difficulty matches any.
    /// Example: from 3, to 5, add 10, addPerLevel 2 gives 14 at level 5 and 0 at level 6.
    /// </summary>
    public float GetValue(int level, DifficultyLevel difficultyLevel)
    {
        if (from <= level && level <= to)
        {
            if (!this.difficultyLevel.HasValue || this.difficultyLevel.Value == difficultyLevel)
            {
                float x = level - from;
                return add + x * addPerLevel;
            }
        }

        return 0;
    }

    public int? GetNullableValue(int level, DifficultyLevel difficultyLevel)
    {
        if (from <= level && level <= to)
        {
            if (!this.difficultyLevel.HasValue || this.difficultyLevel.Value == difficultyLevel)
            {
                float x = level - from;
                // The cast truncates toward zero, so 2.9 becomes 2; null rather than 0 signals
                // that the curve did not apply.
                return (int)(add + x * addPerLevel);
            }
        }

        return null;
    }

}

public abstract class lfloat
{
    public abstract float GetValue(int level, System.Nullable<DifficultyLevel> df = null);

    public static float GetValue(lfloat a, int level)
    {
        if(a == null)
        {
            return 0;
        }
        return a.GetValue(level);
    }

    public static int GetIntValue(lfloat a, int level)
    {
        if(a == null)
        {
            return 0;
        }
        return a.GetIntValue(level);
    }

    public int GetIntValue(int level, System.Nullable<DifficultyLevel> df = null)
    {
        return Mathf.RoundToInt(GetValue(level, df));
    }
}

public class qfloat : lfloat, IEnumerable<Curve>
{
    #region legacy

    public static float lfloatA1 = -2.345f;
    public static float lfloatA2 = 16.865f;

    public static float lfloatB1 = 1.6976f;
    public static float lfloatB2 = -4.35f;

    public static float lfloatC1 = 0.3112f;
    public static float lfloatC2 = 234.9898f;

    /// <summary>
    /// Held encoded by EncodeA/B/C and decoded only in GetValue, so reading them directly gives
    /// scaled numbers.
    /// </summary>
    float a, b, c;

    #endregion

    List<Curve> curves = new List<Curve>();


    public qfloat(qfloat lf)
    {
        this.a = lf.a;
        this.b = lf.b;
        this.c = lf.c;
        // Copies the list but not the Curve objects, so both instances share the same curves.
        this.curves = new List<Curve>(lf.curves);
    }

    /// <summary>
    /// Конструктор для парсера. В qfloat подбирается нормированное значение
    /// </summary>
    public qfloat(float _a, float _b, float _c = 0)
    {
        a = EncodeA(_a);
        b = EncodeB(_b);
        c = EncodeC(_c);
    }


    public qfloat(float _a, float _b, List<Curve> curves)
    {
        a = EncodeA(_a);
        b = EncodeB(_b);
        c = EncodeC(0);
        // Keeps the caller's list itself, so later changes to it show up here.
        this.curves = curves;
    }

    /// <summary>
    /// Пустой конструктор для задания в редакторе
    /// </summary>
    public qfloat()
    {
        a = EncodeA(0);
        b = EncodeB(0);
        c = EncodeC(0);
    }

    public void Add(Curve curve)
    {
        curves.Add(curve);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public IEnumerator<Curve> GetEnumerator()
    {
        return curves.GetEnumerator();
    }

    #region nfloat low level

    static float EncodeC(float x)
    {
        return x * lfloatC1 + lfloatC2;
    }

    static float DecodeC(float x)
    {
        return (x - lfloatC2) / lfloatC1;
    }

    static float EncodeB(float x)
    {
        return x * lfloatB1 + lfloatB2;
    }

    static float DecodeB(float x)
    {
        return (x - lfloatB2) / lfloatB1;
    }

    static float EncodeA(float x)
    {
        return x * lfloatA1 + lfloatA2;
    }

    static float DecodeA(float x)
    {
        return (x - lfloatA2) / lfloatA1;
    }

    /// <summary>
    /// A plain float becomes a constant term only, so qfloat q = 5f yields about 5 at every level.
    /// </summary>
    public static implicit operator qfloat(float x)
    {
        return new qfloat()
        {
            a = EncodeA(x),
            b = EncodeB(0),
            c = EncodeC(0),
        };
    }

    #endregion

    /// <summary>
    /// Вычисление значения в зависимости от уровня
    /// </summary>
    public override float GetValue(int level, System.Nullable<DifficultyLevel> df = null)
    {
        float plus = 0;

        foreach(var curve in curves)
        {
            if (df.HasValue)
            {
                plus += curve.GetValue(level, df.Value);
            }
            else
            {
                // With no difficulty given, only curves without one or set to None contribute.
                plus += curve.GetValue(level, DifficultyLevel.None);
            }
        }

        // Example with decoded coefficients 3, 2 and 0.5 at level 3: 3 + 2*2 + 0.5*4 = 9, plus
        // curves; at level 1 only the constant term and curves remain.
        return DecodeA(a) + (DecodeB(b) * (level - 1)) + (DecodeC(c) * (level - 1) * (level - 1)) + plus;
    }

    /// <summary>
    /// A null param makes both lookups 0. Example: value 10 at level 1, koef 0.1, maxLevel 5: level
    /// 3 adds 10*0.2 = 2, level 5 adds 10*0.5 = 5, level 0 adds 10*(-0.05) = -0.5.
    /// </summary>
    public static float ApplyKoef(lfloat param, float koef, int level, int maxLevel)
    {
        float AddX;
        if (level >= maxLevel)
        {
            AddX = (koef * level);
        }
        else if (level <= 0)
        {
            AddX = koef / 2 * (level - 1);
        }
        else
        {
            AddX = (koef) * (level - 1);
        }
        return lfloat.GetValue(param, level) + lfloat.GetValue(param, 1) * AddX;
    }
}
