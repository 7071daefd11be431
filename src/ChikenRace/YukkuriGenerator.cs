/*
 * Declares three enums: a single-member type, a movement pattern and a side.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChikenRace
{
    public enum YukkuriType { aa }
    public enum Move { straight, zigzag }
    public enum Side { left, right }
}
