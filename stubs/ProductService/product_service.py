#!/usr/bin/env python3
# Stand-in for the QuadeTia product web service (ProductUserInteraction v1) that
# ApplicationBase's ProductUserInteractionServiceProxy calls; python3 standard library only.
# It keeps in memory what it is sent and answers from it, on 127.0.0.1 only.
#   python3 product_service.py PORT --version NEWEST [--product KEY ...] [--alm FILE] [--installer FILE]
# The program finds it through QUADETIA_SERVICE_URL=http://127.0.0.1:PORT/
# --alm: JSON with Description, BugFixes, ImplementedFeatures (default: alm.json beside this file).
# --installer: the file served as the new version's installer (default: this file).
import argparse, json, os, re, threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
p = argparse.ArgumentParser()
p.add_argument("port", type=int)
p.add_argument("--version", required=True)
p.add_argument("--product", action="append", default=None, help="known product key (default 8051hexExplorer)")
p.add_argument("--alm", default=os.path.join(HERE, "alm.json"))
p.add_argument("--installer", default=os.path.abspath(__file__))
args = p.parse_args()
products = args.product or ["8051hexExplorer"]
with open(args.alm) as f:
    alm = json.load(f)

lock = threading.Lock()
feedbacks, exceptions, reviews = [], [], []
templates = {}  # product key -> list of templates
next_id = [1]


def version_tuple(v):
    digits = re.match(r"[\d.]*", v or "").group(0)
    return tuple(int(x) for x in digits.split(".") if x) + (0,) * 4


def public(t):
    return {k: v for k, v in t.items() if k != "TemplateJson"}


def find(key, tid):
    return next((t for t in templates.get(key, []) if t["ID"] == tid), None)


def check(key, bag, host):
    if key not in products:
        return {"ErrorOccuredInWebService": True, "HasNewUpdate": False,
                "Message": "Unknown product key '%s'." % key}
    newer = version_tuple(args.version)[:4] > version_tuple(bag.get("ProductVersion"))[:4]
    return {"ErrorOccuredInWebService": False, "HasNewUpdate": newer, "NewVersion": args.version,
            "NewVersionALMInfo": alm, "IsFullAndTrialSameFile": True,
            "NewVersionDownloadPublicUrl": "http://%s/Downloads/%s/%s/%s" % (
                host, key, args.version, os.path.basename(args.installer)),
            "Message": ("Version %s is available." if newer else "Version %s is the newest.") % args.version}


def post(key, action, bag, host):
    if action == "ProductVersion/Check":
        return check(key, bag, host)
    if action == "Feedbacks":
        feedbacks.append(bag)
        return "Feedback #%d received: \"%s\". Thank you." % (len(feedbacks), bag.get("FeedbackMessage"))
    if action == "Exceptions":
        exceptions.append(bag)
        entries = bag.get("Exceptions") or []
        return "Error report #%d received with %d entries: %s." % (
            len(exceptions), len(entries), "; ".join("%s: %s" % (e.get("ExceptionType"), e.get("Message")) for e in entries))
    if action == "Reviews":
        reviews.append(bag)
        return "Review #%d from %s received: \"%s\". Thank you." % (len(reviews), bag.get("Name"), bag.get("ReviewComment"))
    mine = templates.setdefault(key, [])
    if action == "ProjectTemplates/Submit":
        info = bag["TemplateInfo"]
        t = {"ID": next_id[0], "Title": info.get("Title"), "Description": info.get("Description"),
             "TagCsv": info.get("TagsCsv"), "TemplateJson": info.get("TemplateJson"),
             "TemplateJsonClassName": info.get("TemplateJsonClassName"), "VoteCount": 0, "ImageBase64": None}
        next_id[0] += 1
        mine.append(t)
        return "Project template #%d \"%s\" submitted." % (t["ID"], t["Title"])
    if action == "ProjectTemplates/Search":
        word = (bag.get("SearchKeyWord") or "").lower()
        return [public(t) for t in mine if any(word in (t[k] or "").lower() for k in ("Title", "Description", "TagCsv"))]
    if action == "ProjectTemplates/Samples":
        return [public(t) for t in sorted(mine, key=lambda t: -t["VoteCount"])[:10]]
    if action == "ProjectTemplates/Vote":
        t = find(key, bag.get("ProductProjectTemplateId"))
        if t is None:
            return None
        t["VoteCount"] += 1
        return "Vote counted for project template #%d; it now has %d votes." % (t["ID"], t["VoteCount"])
    return None


def get(key, action):
    if action == "ProjectTemplates/Tags":
        return sorted({tag.strip() for t in templates.get(key, []) for tag in (t["TagCsv"] or "").split(",") if tag.strip()})
    m = re.fullmatch(r"ProjectTemplates/(\d+)", action)
    return find(key, int(m.group(1))) if m else None


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def route(self):
        return re.fullmatch(r".*?/Products/([^/]+)/(.+?)/?", self.path.split("?")[0])

    def send(self, status, body, ctype="application/json; charset=utf-8"):
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def answer(self, result):
        if result is None:
            self.send(404, b'"Not found"')
        else:
            self.send(200, json.dumps(result).encode())

    def do_POST(self):
        bag = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"null")
        m = self.route()
        with lock:
            self.answer(m and post(m.group(1), m.group(2), bag, self.headers["Host"]))

    def do_GET(self):
        if self.path.startswith("/Downloads/"):
            with open(args.installer, "rb") as f:
                return self.send(200, f.read(), "application/octet-stream")
        m = self.route()
        with lock:
            self.answer(m and get(m.group(1), m.group(2)))


ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()
