/*
 * Runs the survey path end to end. An institution created by InstitutionTests gets surveys enabled
 * and one question with a French counterpart, and is saved through UpdateInstitution. The test
 * then reads the questions by language, fetches a merchant's survey in French, answers it and
 * saves the answer.
 */
using System;
using System.Linq;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class SurveyTests
    {
        public SurveyTests() { Database.Use(); }

        [Fact]
        public void SurveyQuestionsAreSetPerLanguageAndAnsweredByMerchants()
        {
            Institution institution = InstitutionTests.Edit(InstitutionTests.AddInstitution("Surveyed").InstitutionId);
            institution.SurveySettings.IsSurveyEnabled = true;
            var question = new SurveyQuestions { QuestionId = Guid.NewGuid(), InstitutionId = institution.InstitutionId, Text = "Is capture easy?", Language = "en-US", DisplayOrder = 1, State = ObjectState.New };
            institution.SurveySettings.SurveyQuestions.Add(question);
            // The French question points at the English one through ParentId and is kept in
            // SurveyQuestionsInOtherLanguage, not in SurveyQuestions.
            institution.SurveySettings.SurveyQuestionsInOtherLanguage.Add(new SurveyQuestions { QuestionId = Guid.NewGuid(), InstitutionId = institution.InstitutionId, ParentId = question.QuestionId, Text = "La saisie est-elle facile?", Language = "fr-CA", DisplayOrder = 1, State = ObjectState.New });
            Assert.Equal(CRUDOperationStatus.Success, DGConfigAdminDataController.UpdateInstitution(institution, "admin"));

            Assert.True(DGConfigAdminDataController.GetInstitution(institution.InstitutionId).SurveySettings.IsSurveyEnabled);
            Assert.Equal("Is capture easy?", DGConfigAdminDataController.GetSurveyQuestions(institution.InstitutionId, "en-US").Single().Text);
            // With fr-CA as the language, the French text is expected to be returned, and a
            // SurveyAvailableDate of today is expected to give 30 days left.
            SurveyData survey = DGConfigAdminDataController.GetSurveyQuestionsForMerchant(new SurveyQuestionRequest { InstitutionId = institution.InstitutionId, Language = "fr-CA", UserId = Guid.NewGuid(), SurveyAvailableDate = DateTime.Today });
            Assert.Equal("La saisie est-elle facile?", survey.QuestionsList.Single().Text);
            Assert.Equal(30, survey.DaysLeft);

            survey.QuestionsList[0].Response = true;
            Assert.True(DGConfigAdminDataController.SaveSurveyData(survey));
        }
    }
}
