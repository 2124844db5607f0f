/*
 * Bundles the pipeline with project and team ids for a route. It also supplies the summary text
 * that BaseTrafficRoute uses to label its call info.
 */
using Telbevex.Base;
using Newtonsoft.Json;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.Base;
using Telbevex.Base.Rel;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class BasicAEParams
    {
        public PipelineMobileAE pipeline { get; set; }
        /// <summary>
        /// Read through the pipeline on every access, so it follows whichever user the pipeline
        /// currently holds and fails if no pipeline is set.
        /// </summary>
        public int user_id
        {
            get
            {
                return pipeline.currentUser.id;
            }
        }
        public int project_id { get; set; }
        public int teamTelbevex_id { get; set; }

        public BasicAEParams(PipelineMobileAE pipeline, int project_id, int teamTelbevex_id)
        {
            this.pipeline = pipeline;
            this.project_id = project_id;
            this.teamTelbevex_id = teamTelbevex_id;
        }

        public override string ToString()
        {
            return $"BasicAEParams: project id: {project_id}, teamTelbevex_id: {teamTelbevex_id}. Pipe {pipeline.pipePrefix} has LocalDbEnabled = {pipeline.LocalDbEnabled}";
        }
    }
}
