/*
 * Holds one answered report item and renders it as an HTML feedback fragment. The ReportItem
 * constructor copies headings, question text, type and scoring flags. For fill-in-the-blank items
 * it also copies the blank text, correct answers, user answers and score, and for every type it
 * wraps each user multi-choice response in an internal list. UserFeedbackHtml branches on Type to
 * build a table, and in some cases it writes a computed total back into Score. Reading
 * UserFeedbackHtml also rewrites FillInTheBlankQuestions and caches the per-blank score, so later
 * reads start from the state left by earlier ones. GetMultiOption finds an option by comparing
 * normalised names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core
{
    public class CompletedReportItem
    {
        private bool _showScores;
        private string _question;
        private string _name;
        private string _sampleSolution;
        private bool _scored;
        private int _score;
        private string _userResponseHeading;
        private string _feedbackHeading;
        private string _possibleOptionsHeading;
        private QuestionType _type;
        private List<String> _correctAnswer;
        private List<String> _userAnswer;
        /// <summary>
        /// Backs QuestionList. The constructor sets this and FillInTheBlankQuestions from the same
        /// string, but only FillInTheBlankQuestions is rewritten during rendering, so QuestionList
        /// keeps the text as it was copied.
        /// </summary>
        private string _questions;
        private string _fillInTheBlankQuestions;
        private string _userResponse;
        private int _totalScore;
        /// <summary>
        /// Nullable so it is set from Score only on the first fill-in-the-blank render. After that
        /// render Score may hold the total for all blanks, but this cached per-blank value is what
        /// later renders use.
        /// </summary>
        private int? _blankScore;
        /// <summary>
        /// The getter builds a new typed array from the list on each call, so changing that array's
        /// slots does not change the list. The setter replaces the list with a new ArrayList
        /// holding the given elements, and a null value throws ArgumentNullException.
        /// </summary>
        public CompletedMultichoiceOption[] CompletedMultiChoices
        {
            get
            {
                return (CompletedMultichoiceOption[])_completedMultiOptions.ToArray(typeof(CompletedMultichoiceOption));
            }
            set
            {
                _completedMultiOptions = new ArrayList(value);
            }
        }
        public bool ShowScores
        {
            get
            {
                return _showScores;
            }
            set
            {
                _showScores = value;
            }
        }
        public string Question
        {
            get
            {
                return _question;
            }
            set
            {
                _question = value;
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string SampleSolution
        {
            get
            {
                return _sampleSolution;
            }
            set
            {
                _sampleSolution = value;
            }
        }
        public bool Scored
        {
            get
            {
                return _scored;
            }
            set
            {
                _scored = value;
            }
        }
        public int Score
        {
            get
            {
                return _score;
            }
            set
            {
                _score = value;
            }
        }
        public int TotalScore
        {
            get
            {
                return _totalScore;
            }
            set
            {
                _totalScore = value;
            }
        }
        public string UserResponseHeading
        {
            get
            {
                return _userResponseHeading;
            }
            set
            {
                _userResponseHeading = value;
            }
        }
        public string FeedbackHeading
        {
            get
            {
                return _feedbackHeading;
            }
            set
            {
                _feedbackHeading = value;
            }
        }
        public string PossibleOptionsHeading
        {
            get
            {
                return _possibleOptionsHeading;
            }
            set
            {
                _possibleOptionsHeading = value;
            }
        }

        //completed data for fill in the blank
        public QuestionType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// Paired by index with UserAnswer: entry i of UserAnswer is the answer to blank i, so the
        /// order of both lists matters.
        /// </summary>
        public List<String> CorrectAnswer
        {
            get
            {
                return _correctAnswer;
            }
            set
            {
                _correctAnswer = value;
            }
        }
        public List<String> UserAnswer
        {
            get
            {
                return _userAnswer;
            }
            set
            {
                _userAnswer = value;
            }
        }
        public string QuestionList
        {
            get
            {
                return _questions;
            }
            set
            {
                _questions = value;
            }
        }
        public string FillInTheBlankQuestions
        {
            get
            {
                return _fillInTheBlankQuestions;
            }
            set
            {
                _fillInTheBlankQuestions = value;
            }
        }



        /// <summary>
        /// A getter with side effects: for multi-choice and fill-in-the-blank items it may
        /// overwrite Score, and for fill-in-the-blank items it also rewrites
        /// FillInTheBlankQuestions. User-entered text (UserResponse and the blank answers) is
        /// passed through WebUtility.HtmlEncode before it is added.
        /// </summary>
        public string UserFeedbackHtml
        {
            get
            {
                string feedback = "";

                feedback += "<span class='ReportItemQuestion'> " + Question + "</span><br>";

                switch (Type)
                {
                    case QuestionType.Singleline:
                    case QuestionType.Multiline:
                        // A UserResponse equal to String.Empty shows "Nothing submitted." instead.
                        // The sample solution row is added only when SampleSolution is not empty.
                        feedback += "<table class='ReportItemFeedbackTable'><tr class='ReportItemFeedbackTableHeaders'><td>" + UserResponseHeading + "</td><td class='ReportItemUserResponse'>" + ((UserResponse != String.Empty) ? WebUtility.HtmlEncode(UserResponse) : "Nothing submitted.") + "</td></tr>";
                        if (SampleSolution != String.Empty)
                        {
                            feedback += "<tr><td>" + FeedbackHeading + "</td><td class='ReportItemMultiChoiceFeedback'>" + SampleSolution + "</td></tr>";
                        }
                        feedback += "</table>";
                        break;
                    case QuestionType.Multichoice:
                    case QuestionType.Checkedchoice:
                        // The first pass only decides whether to draw a table at all: one checked
                        // option, or one option with non-empty feedback, is enough.
                        bool atLeastOneOptionSelected = false;
                        foreach (CompletedMultichoiceOption option in _completedMultiOptions)
                        {
                            if (option.Checked || option.Feedback != String.Empty)
                            {
                                atLeastOneOptionSelected = true;
                                break;
                            }
                        }
                        int actualScore = 0;
                        
                        if (atLeastOneOptionSelected)
                        {
                            feedback +=
                                "<table class='ReportItemFeedbackTable'><tr class='ReportItemFeedbackTableHeaders'><td>"
                                + PossibleOptionsHeading + "</td><td>" + UserResponseHeading + "</td><td>" + FeedbackHeading
                                + "</td>"
                                + (ShowScores ? "<td>Actual Score</td>" : "")
                                +(ShowScores ? "<td>Possible Score</td>" : "")
                                + "</tr>";
                            foreach (CompletedMultichoiceOption option in _completedMultiOptions)
                            {
                                // Checked options add their score and show it in both score
                                // columns. Unchecked options appear only if they have feedback,
                                // with 0 as the actual score. Example: A is checked with score 2,
                                // B is unchecked with feedback and score 3, and C is unchecked
                                // with no feedback. The rows are A (2, 2) and B (0, 3), C is left
                                // out, and actualScore is 2.
                                if (option.Checked)
                                {
                                    actualScore += option.Score;
                                    feedback += "<tr><td class='ReportItemMultiChoiceName'>" + option.Name + "</td><td class='ReportItemUserResponse'><input type='checkbox' disabled='true' " + (option.Checked ? "checked='checked'" : "") + "/></td><td class='ReportItemMultiChoiceFeedback'>" + option.Feedback + "</td>"
                                                  + (
                                                        ShowScores ? "<td>" + (option.Checked ? option.Score.ToString() : "0") + "</td>" : "" 
                                                    )
                                                  + (
                                                        ShowScores ? "<td>" + option.Score + "</td>" : "" 
                                                  ) 
                                                  +"</tr>";
                                    
                                }
                                else if (option.Feedback != String.Empty)
                                {
                                    feedback += "<tr><td class='ReportItemMultiChoiceName'>" + option.Name + "</td><td class='ReportItemUserResponse'><input type='checkbox' disabled='true' " + (option.Checked ? "checked='checked'" : "") + "/></td><td class='ReportItemMultiChoiceFeedback'>" + option.Feedback + "</td>"
                                                   + (
                                                         ShowScores ? "<td>" + (option.Checked ? option.Score.ToString() : "0") + "</td>" : ""
                                                    )
                                                   + (
                                                         ShowScores ? "<td>" + option.Score + "</td>" : ""
                                                   )
                                                   +"</tr>";                                
                                }
                            }
                            feedback += "</table>";
                            // Score changes only when the table was drawn, and it becomes 0 when
                            // scores are hidden. On the nothing-submitted path Score keeps its old
                            // value, while the line after this block prints 0 if ShowScores is
                            // set.
                            Score = ShowScores ? actualScore : 0;
                        }
                        else
                        {
                            feedback += "<em>Nothing was submitted for this item.</em>";
                        }

                        feedback += ShowScores ? "<p>Your score for this item: " + actualScore + "</p>" : "";

                        break;
                    case QuestionType.FillinTheBlank:
                        feedback += "<table class='ReportItemFeedbackTable'><tr class='ReportItemFeedbackTableHeaders'  ><td width='40%'>" + UserResponseHeading + "</td><td>" + FeedbackHeading + "</td>";
                        if (ShowScores) feedback += "<td  width='10%'>Possible Score </td>";
                        feedback += "</tr>";
                        // l walks UserAnswer in step with CorrectAnswer. UserAnswer needs at least
                        // as many entries as CorrectAnswer, or indexing it throws
                        // ArgumentOutOfRangeException. A null entry is shown as "_".
                        int l =0;
                        if (_blankScore == null) _blankScore = Score;
                        int blankScore = _blankScore.Value;
                        

                        foreach (String answerStr in this.CorrectAnswer)
                        {
                            feedback += "<tr ><td class='ReportItemUserResponse'>" + (this.UserAnswer[l]!=null? WebUtility.HtmlEncode(this.UserAnswer[l].ToString()) : "_") + "</td><td class='ReportItemUserResponse' nowrap=true >" + answerStr + "</td>" ;
                            if (ShowScores) feedback += "<td >" + blankScore + "</td>";
                            feedback+="</tr>";
                            l++;
                        }

                        feedback +="</table>";
                        // blankScore holds the points for one blank, taken from Score on the first read, and the same
                        // value fills every row of the Possible Score column. For example, with 3
                        // blanks, Score 2 and two matches, actualScore2 is 4, and that total then
                        // replaces Score.
                        List <bool> result = GetResault();
                        // Each blank whose GetResault entry is true adds the cached per-blank
                        // score. Unmatched blanks add nothing.
                        int actualScore2 = 0;
                        foreach (bool b in result)
                            actualScore2 =b? actualScore2 + blankScore : actualScore2; 

                        // Every '~' in the stored blank text becomes a space. Then every
                        // occurrence of each correct answer, found by plain substring match, is
                        // wrapped in bold italic tags. The result is assigned back to the
                        // property, so the next read starts from the already-marked text.
                        FillInTheBlankQuestions = FillInTheBlankQuestions.Replace("~", " ");
                        feedback += "<br/><p class='ReportItemFeedbackTableHeaders'>";
                        foreach (String answerStr in this.CorrectAnswer)
                            FillInTheBlankQuestions = FillInTheBlankQuestions.Replace(answerStr, "<b><i>" + answerStr + "</i></b>");
                        feedback += (FillInTheBlankQuestions) + "</p>";

                        // Score is replaced by the total only when scores are shown. With
                        // ShowScores false, Score keeps its copied value.
                        if (ShowScores)
                        {
                            feedback += "<br /><p>Your score for this item: " + actualScore2 + "</p>";
                            Score = actualScore2;
                        }
                        break;
                }

                return feedback;
            }
        }
        public string UserResponse
        {
            get
            {
                return _userResponse;
            }
            set
            {
                _userResponse = value;
            }
        }

        /// <summary>
        /// Created at declaration so it is never null, even after the parameterless constructor.
        /// UserFeedbackHtml casts each element to CompletedMultichoiceOption, so it must hold only
        /// that type.
        /// </summary>
        ArrayList _completedMultiOptions = new ArrayList();


        /// <summary>
        /// Leaves every field at its default, so callers set the needed properties before reading
        /// UserFeedbackHtml.
        /// </summary>
        public CompletedReportItem()
        {
        }

        /// <summary>
        /// The Type value from the ReportItem is cast straight to QuestionType. The
        /// fill-in-the-blank lists and Score are copied only for that type, so other types start
        /// with Score 0. The multi-choice responses are copied whatever the type.
        /// </summary>
        public CompletedReportItem(ReportItem repItm)
        {
            FeedbackHeading = repItm.FeedbackHeading;
            Name = repItm.Name;
            Question = repItm.Question;
            Type = (QuestionType)repItm.Type;
            SampleSolution = repItm.SampleSolution;
            ShowScores = repItm.ShowScores;
            UserResponseHeading = repItm.UserResponseHeading;
            Scored = repItm.Scored;

            if (Type == QuestionType.FillinTheBlank)
            {
                QuestionList = repItm.FillInTheBlankString;
                CorrectAnswer = repItm.FillInTheBlankAnswer;
                UserAnswer = repItm.UserAnswersList;
                FillInTheBlankQuestions = repItm.FillInTheBlankString;
                Score = repItm.Score;    
            }

            foreach (ReportItemMultiOption itm in repItm.GetUserMultiResponses())
            {
                CompletedMultichoiceOption opt = new CompletedMultichoiceOption(itm);
                _completedMultiOptions.Add(opt);
            }
        }

        /// <summary>
        /// Both the option name and id go through the same HTMLUtils and StringUtils conversions
        /// and are trimmed. They are then compared with the current culture, ignoring case. The
        /// first match is returned, or null if no option matches. The id is converted again on each
        /// loop pass, with the same result each time.
        /// </summary>
        public CompletedMultichoiceOption GetMultiOption(string id)
        {
            foreach (CompletedMultichoiceOption opt in _completedMultiOptions)
            {
                string optionName = StringUtils.ConvertStringToSingleSpacing(HTMLUtils.ConvertHtmlCodesToSpecialChars(opt.Name)).Trim();
                string idName = StringUtils.ConvertStringToSingleSpacing(HTMLUtils.ConvertHtmlCodesToSpecialChars(id)).Trim();
                if (String.Compare(optionName, idName, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return opt;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns one flag per correct answer, in the same order. A flag is true only when the
        /// user answer at that index is non-null and equals the correct answer after trimming both,
        /// ignoring case with ordinal rules. Example: " Paris" against "paris " gives true, and a
        /// null answer gives false.
        /// </summary>
        private List<bool> GetResault()
        {
            List<bool> result = new List<bool>();
            int cou =0;
            foreach (String appAnswer in CorrectAnswer)
            {
                    result.Add(UserAnswer[cou] != null && appAnswer.Trim().Equals(UserAnswer[cou].Trim(), StringComparison.OrdinalIgnoreCase));
                cou++;
            }
            return result;
        }
    }
}
