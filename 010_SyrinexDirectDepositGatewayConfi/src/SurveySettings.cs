using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syrinex.Direct.DepositGateway.Configuration
{
    /// <summary>
    /// An institution's merchant survey: whether it runs, its grace period and reminder, and its questions in the default and the other language.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class SurveySettings
    {
        public bool IsSurveyEnabled { get; set; }
        public int GracePeriod { get; set; }
        public bool AllowSingleUserToFinishSurvey { get; set; }
        public bool SurveyReminder { get; set; }
        public int ReminderBeforeDays { get; set; }
        public List<SurveyQuestions> SurveyQuestions { get; set; } = new List<SurveyQuestions>();
        public List<SurveyQuestions> SurveyQuestionsInOtherLanguage { get; set; } = new List<SurveyQuestions>();
    }

    /// <summary>
    /// A survey question of an institution in one language (ParentId: the question it translates), with a merchant user's answer.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class SurveyQuestions
    {
        public Guid QuestionId { get; set; } = Guid.Empty;
        public Guid InstitutionId { get; set; } = Guid.Empty;
        public Guid? ParentId { get; set; }
        public string Text { get; set; } = string.Empty;
        public string Language { get; set; } = string.Empty;
        public int DisplayOrder { get; set; }
        public bool Response { get; set; }
        public string Comments { get; set; } = string.Empty;
        public ObjectState State { get; set; }
    }

    /// <summary>
    /// A merchant user's survey: its questions and answers, and the days left to finish it.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class SurveyData
    {
        public Guid SurveyId { get; set; } = Guid.Empty;
        public int DaysLeft { get; set; }
        public bool IsSingleUserAllowedToFinishSurvey { get; set; }
        public List<SurveyQuestions> QuestionsList { get; set; } = new List<SurveyQuestions>();
    }

    /// <summary>
    /// Which survey questions a merchant user is asked: the institution, the language, the user and the date of the check.
    /// </summary>
    [Serializable()]
    [XmlType(Namespace = ConfigNamespace.Value)]
    public class SurveyQuestionRequest
    {
        public Guid InstitutionId { get; set; } = Guid.Empty;
        public string Language { get; set; } = string.Empty;
        public Guid UserId { get; set; } = Guid.Empty;
        public DateTime SurveyAvailableDate { get; set; }
    }
}
