/*
 * Token kinds for Lua source text: reserved words, then punctuation and operators, then name,
 * string and number literals. Unknown is 0 and is therefore the default value. None is a separate
 * last member.
 */
namespace Brimerel.QUASANIX.Common.Lua
{
    public enum LuaTokenType
    {
        Unknown,
        Do,
        End,
        While,
        Repeat,
        Until,
        If,
        Then,
        Elseif,
        Else,
        For,
        In,
        Function,
        Local,
        Return,
        Break,
        Nil,
        False,
        True,
        And,
        Or,
        Not,
        SemiColon,
        Assign,
        Comma,
        Colon,
        Dot,
        DoubleDot,
        TripleDot,
        Plus,
        Minus,
        Mul,
        Div,
        Power,
        Mod,
        Less,
        LessE,
        More,
        MoreE,
        Equal,
        NotEqual,
        LeftSq,
        RightSq,
        LeftParen,
        RightParen,
        LeftCurly,
        RightCurly,
        Pound,
        Name,
        String,
        Number,
        None
    }
}
