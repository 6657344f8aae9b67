/*
 * Manages surveys kept as survey lists in the root web, each paired with a catalog item in
 * "RENTEROAnket" whose SurveyId field holds the list's Guid as a string. Every public method goes
 * through RunInRootWeb, which opens its own site and web from the current context's site Id and
 * may run them with elevated privileges; all writes elevate, while reads take the caller's choice
 * and the user checks run as the caller. Reading builds an SPSurvey from the list's visible choice
 * fields and its role assignments. Saving writes title and description, then replaces the
 * permissions of both the list and its catalog item from the survey's Principals.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;

namespace BRADAVAN.RENTERO.Manager.DAL
{
    /// <summary>
    /// SharePoint surveys: survey lists in the root web, their questions as choice fields, their answers as items.
    /// Each survey is listed in "RENTEROAnket" (an item with its title and list id, viewable by its audience).
    /// </summary>
    public static partial class SharepointHelper
    {
        #region Surveys

        /// <summary>
        /// One catalog item per survey; GetSurveyItem finds it by comparing SurveyId with the
        /// Guid's default string form, which is the form CreateSurvey stores.
        /// </summary>
        private const string SURVEY_CATALOG_LIST = "RENTEROAnket";
        private const string SURVEY_CATALOG_ID_FIELD = "SurveyId";

        /// <summary>
        /// Gets the surveys the current user may see, or all of them with elevated privileges.
        /// </summary>
        public static List<SPSurvey> GetAllSurveys(bool elevated)
        {
            List<SPSurvey> surveys = new List<SPSurvey>();
            RunInRootWeb(elevated, delegate(SPWeb web)
            {
                foreach (SPListItem item in web.Lists[SURVEY_CATALOG_LIST].Items)
                {
                    // The check is on the catalog item, which SaveSurvey makes readable by the
                    // audience and the director, so an unelevated caller gets only the surveys
                    // shown to them.
                    if (item.DoesUserHavePermissions(SPBasePermissions.ViewListItems))
                        surveys.Add(ConstructSurvey(web, web.Lists[new Guid((string)item[SURVEY_CATALOG_ID_FIELD])]));
                }
            });
            return surveys;
        }

        public static SPSurvey GetSurvey(Guid surveyId, bool elevated)
        {
            SPSurvey survey = null;
            // The delegate runs before RunInRootWeb returns, so the survey is assigned by the time
            // it is returned.
            RunInRootWeb(elevated, delegate(SPWeb web) { survey = ConstructSurvey(web, web.Lists[surveyId]); });
            return survey;
        }

        public static void CreateSurvey(SPSurvey survey)
        {
            RunInRootWeb(true, delegate(SPWeb web)
            {
                // Lists.Add returns the new list's Guid, which both fetches the list and becomes
                // the catalog item's SurveyId; SaveSurvey then saves the item.
                SPList list = web.Lists[web.Lists.Add(survey.title, survey.description, SPListTemplateType.Survey)];
                SPListItem item = web.Lists[SURVEY_CATALOG_LIST].Items.Add();
                item[SURVEY_CATALOG_ID_FIELD] = list.ID.ToString();
                SaveSurvey(web, list, item, survey);
            });
        }

        public static void EditSurvey(Guid surveyId, SPSurvey survey)
        {
            RunInRootWeb(true, delegate(SPWeb web) { SaveSurvey(web, web.Lists[surveyId], GetSurveyItem(web, surveyId), survey); });
        }

        public static void DeleteSurvey(Guid surveyId)
        {
            RunInRootWeb(true, delegate(SPWeb web)
            {
                // The catalog item goes first: when none matches, GetSurveyItem throws and the
                // list is not deleted.
                GetSurveyItem(web, surveyId).Delete();
                web.Lists.Delete(surveyId);
            });
        }

        public static SPQuestion GetQuestion(Guid questionId, SPSurvey survey)
        {
            // Null when no question of the survey has the Id.
            return survey.questions.Find(delegate(SPQuestion question) { return question.id == questionId; });
        }

        public static void AddSurveyQuestion(Guid surveyId, SPQuestion question)
        {
            RunInRootWeb(true, delegate(SPWeb web)
            {
                SPList list = web.Lists[surveyId];
                // Fields.Add returns the new field's internal name, which can differ from the
                // title, so the field is fetched by that name before SaveQuestion sets its
                // choices.
                SaveQuestion((SPFieldChoice)list.Fields.GetFieldByInternalName(list.Fields.Add(question.title, SPFieldType.Choice, question.required)), question);
            });
        }

        public static void EditSurveyQuestion(Guid surveyId, SPQuestion question)
        {
            RunInRootWeb(true, delegate(SPWeb web) { SaveQuestion((SPFieldChoice)web.Lists[surveyId].Fields[question.id], question); });
        }

        public static void DeleteSurveyQuestion(Guid surveyId, Guid questionId)
        {
            RunInRootWeb(true, delegate(SPWeb web)
            {
                SPList list = web.Lists[surveyId];
                // Fields.Delete takes an internal name, so the field is first found by its Id.
                list.Fields.Delete(list.Fields[questionId].InternalName);
            });
        }

        /// <summary>
        /// Whether the current user may answer the survey.
        /// </summary>
        public static bool DoesCurrentUserHavePermissionInSurvey(SPSurvey survey)
        {
            bool hasPermission = false;
            // SaveSurvey gives the audience Contributor on the list, which includes adding items,
            // so this holds for the audience.
            RunInRootWeb(false, delegate(SPWeb web) { hasPermission = web.Lists[survey.guid].DoesUserHavePermissions(SPBasePermissions.AddListItems); });
            return hasPermission;
        }

        /// <summary>
        /// Whether the current user has answered the survey.
        /// </summary>
        public static bool HasVoted(SPSurvey survey)
        {
            bool hasVoted = false;
            RunInRootWeb(false, delegate(SPWeb web)
            {
                // Author is a lookup value like "12;#Name"; for user 12 the prefix "12;#" matches
                // it but not "123;#Name", since ";#" ends the number.
                string author = web.CurrentUser.ID + ";#";
                foreach (SPListItem answer in web.Lists[survey.guid].Items)
                    hasVoted |= Convert.ToString(answer["Author"]).StartsWith(author, StringComparison.Ordinal);
            });
            return hasVoted;
        }

        private static void RunInRootWeb(bool elevated, Action<SPWeb> code)
        {
            // Only the Id comes from the context: the SPSite opened inside the delegate takes the
            // identity in effect there, so elevation applies to it.
            Guid siteId = SPContext.Current.Site.ID;
            SPSecurity.CodeToRunElevated run = delegate()
            {
                using (SPSite site = new SPSite(siteId))
                using (SPWeb web = site.OpenWeb())
                    code(web);
            };
            // Unelevated, the same delegate runs directly, still opening and disposing its own
            // site and web.
            if (elevated)
                SPSecurity.RunWithElevatedPrivileges(run);
            else
                run();
        }

        private static SPListItem GetSurveyItem(SPWeb web, Guid surveyId)
        {
            foreach (SPListItem item in web.Lists[SURVEY_CATALOG_LIST].Items)
            {
                if ((string)item[SURVEY_CATALOG_ID_FIELD] == surveyId.ToString())
                    return item;
            }
            // Reached only after every catalog item was checked without a match.
            throw new ArgumentException("No survey with the id " + surveyId);
        }

        private static SPSurvey ConstructSurvey(SPWeb web, SPList list)
        {
            SPSurvey survey = new SPSurvey() { title = list.Title, description = list.Description, guid = list.ID, relativeUrl = list.RootFolder.ServerRelativeUrl, principals = new Principals() };
            foreach (SPField field in list.Fields)
            {
                if (field is SPFieldChoice && !field.Hidden)
                    survey.questions.Add(new SPQuestion() { id = field.Id, title = field.Title, required = field.Required, choices = ((SPFieldChoice)field).Choices });
            }
            foreach (SPRoleAssignment assignment in list.RoleAssignments)
            {
                // Each Contributor assignment joins the audience; any other becomes the director,
                // so with several such assignments the last one read wins.
                if (assignment.RoleDefinitionBindings.Contains(web.RoleDefinitions.GetByType(SPRoleType.Contributor)))
                    survey.principals.surveyContributerList.Add(assignment.Member);
                else
                    survey.principals.director = assignment.Member;
            }
            return survey;
        }

        /// <summary>
        /// Saves title and description; the audience may answer (list) and see (catalog item) the survey, the director reads both.
        /// </summary>
        private static void SaveSurvey(SPWeb web, SPList list, SPListItem item, SPSurvey survey)
        {
            list.Title = survey.title;
            list.Description = survey.description;
            list.Update();
            item["Title"] = survey.title;
            item.Update();
            // Contributor on the list lets the audience answer; Reader on the catalog item makes
            // GetAllSurveys show the survey to them.
            SetPermissions(web, list, survey.principals, SPRoleType.Contributor);
            SetPermissions(web, item, survey.principals, SPRoleType.Reader);
        }

        private static void SetPermissions(SPWeb web, SPSecurableObject securable, Principals principals, SPRoleType audienceRole)
        {
            // Resetting and then breaking inheritance without copying drops every earlier
            // assignment, so a principal no longer in Principals loses access.
            securable.ResetRoleInheritance();
            securable.BreakRoleInheritance(false);
            foreach (SPPrincipal principal in principals.surveyContributerList)
                AddRoleAssignment(securable, principal, web.RoleDefinitions.GetByType(audienceRole));
            // The director reads in both cases and is skipped when null.
            if (principals.director != null)
                AddRoleAssignment(securable, principals.director, web.RoleDefinitions.GetByType(SPRoleType.Reader));
        }

        private static void AddRoleAssignment(SPSecurableObject securable, SPPrincipal principal, SPRoleDefinition role)
        {
            SPRoleAssignment assignment = new SPRoleAssignment(principal);
            assignment.RoleDefinitionBindings.Add(role);
            securable.RoleAssignments.Add(assignment);
        }

        private static void SaveQuestion(SPFieldChoice field, SPQuestion question)
        {
            field.Title = question.title;
            field.Required = question.required;
            // The choices are replaced in the order the question gives them.
            field.Choices.Clear();
            foreach (string choice in question.choices)
                field.Choices.Add(choice);
            field.Update();
        }

        #endregion
    }
}
